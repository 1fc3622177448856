/*
 * Controller for a tower detail panel that loads the UITowerDetailPanel prefab. It then adds one
 * UITowerDetailCellController for each tower in the data manager's tower list, passing that
 * tower's Guid as the only argument and placing every cell under the view's ContentRoot.
 */
using System.Collections.Generic;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerDetailPanelController : UIWidgetController
    {
        private UITowerDetailPanelView _view;

        public UITowerDetailPanelController(List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            // Set here in Init, ahead of Inited, which reads the view component from the loaded
            // object.
            _prefabPath = "UITowerDetailPanel";
        }
        
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerDetailPanelView>();
            
            // Called only after _view is assigned, because every cell is rooted under
            // _view.ContentRoot.
            UpdateTowerList();
        }

        private void UpdateTowerList()
        {
            var towerList = GameBase.Locator.DataManager.GetTowerDataList();
            foreach (var towerData in towerList)
            {
                List<object> arguments = new List<object>();
                arguments.Add(towerData.Guid);
                var tower = new UITowerDetailCellController(arguments);
                AddWidget(tower);
                // Root is assigned after AddWidget here; an empty tower list adds no cells.
                tower.Root = _view.ContentRoot;
            }
        }
    }
}
