/*
 * Builds the collection panel as a list of cells, one for each treasure bond id in the config.
 * Each time it is inited, it removes the widgets it already has and then adds a new bond cell
 * controller for every id, in the order the config returns them.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace GameScripts.UI.UICollection
{
    public class UICollectionPanelController : UIWidgetController
    {
        private UICollectionPanelView _view;
        
        public UICollectionPanelController(List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICollectionPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICollectionPanelView>();
            RemoveAllWidget();
            var bondIdList = GameBase.Locator.ConfigManager.GetTreasureBondIdList();
            foreach (var bondId in bondIdList)
            {
                // Each cell's only argument is its bond id.
                UICollectionBondCellController controller = new UICollectionBondCellController(new List<object>(){bondId});
                // Root is set before AddWidget so the cell is placed under the panel's content
                // container.
                controller.Root = _view.ContentRoot;
                AddWidget(controller);
            }
        }
    }
}
