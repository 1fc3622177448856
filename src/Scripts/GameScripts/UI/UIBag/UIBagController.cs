/*
 * Builds the bag window from widgets: a resource bar, a function bar, one toggle per tab, an item
 * list, and an info area. The info area shows either the tower info panel or the equipment
 * composite panel. Clicking a toggle runs SetBagTab, which stores the tab in _index and then
 * refreshes the toggles, the item list and the info area, in that order. Both info panels are
 * created lazily on InfoRoot the first time they are needed, and after that they are only switched
 * active or inactive.
 */
using System.Collections.Generic;
using GameScripts.UI.UICommon;
using GameScripts.UI.UIMain;
using UI;
using UnityEngine.Events;

namespace GameScripts.UI.UIBag
{
    public class UIBagController : UILayerController
    {
        public enum BagTab
        {
            Item = 1,//道具
            Equip = 2,//装备
            Composite = 3,//合成   
        }
        
        private UIBagView _view;
        private List<UIBagToggleController> _toggleList;
        /// <summary>
        /// Selected tab. Inited sets it to Item, and after that only SetBagTab changes it.
        /// </summary>
        private BagTab _index;
        private UIBagItemListController _itemListController;
        private UIBagTowerInfoPanelController _towerInfoPanelController;
        private UIBagEquipCompositePanelController _equipCompositePanelController;
        private UIFuncBarPanelController _funcBarPanelController;
        /// <summary>
        /// InitToggles makes one toggle per entry in this dictionary, labelled with the entry's
        /// value and bound to its key.
        /// </summary>
        Dictionary<BagTab, string> TabNameDic = new Dictionary<BagTab, string>()
        {
            { BagTab.Item, "道具" },
            { BagTab.Equip, "装备" },
            { BagTab.Composite, "合成" },
        };

        protected UIBagController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBagView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view =  _viewObj.GetComponent<UIBagView>();
            
            var resourceBarController = new UIResourceBarController(null);
            AddWidget(resourceBarController);
            resourceBarController.Root = _view.ResourceBarNode;

            _index = BagTab.Item;

            AddFuncBarPanel();
            // This must run before the item list is set up. With _index at Item, it creates
            // _towerInfoPanelController, whose TowerType is read a few lines below.
            UpdateInfoPanel();
            // Toggles are built after _index is set, so only the toggle for the Item tab starts
            // switched on.
            InitToggles();

            _itemListController = new UIBagItemListController(_view.ItemView.gameObject, null);
            AddWidget(_itemListController);
            _itemListController.SetItemType(_index, _towerInfoPanelController.TowerType);
        }

        private void AddFuncBarPanel()
        {
            _funcBarPanelController = new UIFuncBarPanelController(new List<object>(){true});
            AddWidget(_funcBarPanelController);
            _funcBarPanelController.Root = _view.FuncBarRoot;
        }

        private void InitToggles()
        {
            _toggleList = new List<UIBagToggleController>();

            foreach (var item in TabNameDic)
            {
                var controller = new UIBagToggleController(null);
                controller.Root = _view.ToggleRoot;
                AddWidget(controller);
                controller.SetName(item.Value);
                // Only the toggle whose key matches _index starts on.
                controller.SetToggleOn(item.Key == _index);
                controller.SetBagTab(item.Key);
                var tab = item.Key;
                // tab is a per-iteration copy, so each toggle's callback selects its own tab.
                controller.SetOnClick(() => { SetBagTab(tab); });
                _toggleList.Add(controller);
            }
        }

        private void UpdateToggles()
        {
            foreach (var toggle in _toggleList)
            {
                // Exactly one toggle ends up on: the one whose BagTab equals the new _index.
                toggle.SetToggleOn(toggle.BagTab == _index);
            }
        }
        
        private void SetBagTab(BagTab tab)
        {
            _index = tab;
            
            UpdateToggles();
            // The tower info panel is only deactivated and never cleared, so TowerType stays
            // readable even on the Composite tab.
            _itemListController.SetItemType(_index, _towerInfoPanelController.TowerType);
            UpdateInfoPanel();
        }

        private void UpdateInfoPanel()
        {
            // Only the Composite tab uses the composite panel; Item and Equip both show tower
            // info.
            if (_index == BagTab.Composite)
            {
                SetEquipCompositePanel();
            }
            else
            {
                SetTowerInfoPanel();
            }
        }

        private void SetTowerInfoPanel()
        {
            if (_towerInfoPanelController == null)
            {
                _towerInfoPanelController = new UIBagTowerInfoPanelController(null);
                AddWidget(_towerInfoPanelController);
                _towerInfoPanelController.Root = _view.InfoRoot;
            }
            else
            {
                _towerInfoPanelController.IsActive = true;
            }
            
            if (_equipCompositePanelController != null)
            {
                _equipCompositePanelController.IsActive = false;
                // Leaving the Composite tab also clears any equipment chosen there.
                _equipCompositePanelController.ClearSelectedEquip();
            }
        }

        private void SetEquipCompositePanel()
        {
            if (_equipCompositePanelController == null)
            {
                _equipCompositePanelController = new UIBagEquipCompositePanelController(null);
                AddWidget(_equipCompositePanelController);
                _equipCompositePanelController.Root = _view.InfoRoot;
            }
            else
            {
                _equipCompositePanelController.IsActive = true;
            }
            
            // Guarded because the composite panel can be created while the tower panel is still
            // null.
            if (_towerInfoPanelController != null)
            {
                _towerInfoPanelController.IsActive = false;
            }
        }

        /// <summary>
        /// The constructor is protected, so windows are created through this factory.
        /// </summary>
        public static UIBagController CreateWindow(List<object> arguments)
        {
            return new UIBagController(arguments);
        }
    }
}
