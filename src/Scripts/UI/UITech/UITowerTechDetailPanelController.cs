/*
 * Controller for the tower tech detail panel that loads the UITowerTechDetailPanel prefab. It adds
 * one UITowerTechDetailCellController for each id from TowerFunc.GetEnableTowerList, passing that
 * id as the only argument.
 */
using System.Collections.Generic;
using GameScripts.GameFunc;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailPanelController : UIWidgetController
    {
        private UITowerTechDetailPanelView _view;

        public UITowerTechDetailPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerTechDetailPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerTechDetailPanelView>();

            UpdateTowerList();
        }

        private void UpdateTowerList()
        {
            List<int> towerList = TowerFunc.GetEnableTowerList();
            foreach (var tower in towerList)
            {
                List<object> arguments = new List<object>();
                // The id is boxed as an int, which the cell controller unboxes with an int cast.
                arguments.Add(tower);
                var cell = new UITowerTechDetailCellController(arguments);
                AddWidget(cell);
                // Cells are parented under the panel view's ContentRoot; an empty tower list
                // leaves it empty.
                cell.Root = _view.ContentRoot;
            }
        }
    }
}
