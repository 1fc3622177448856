/*
 * Popup for choosing one item from a package. The first argument is the package's item id, and its
 * configured content list becomes one UIItemController per entry under ItemNode. Clicking an entry
 * makes it the single selection. Use passes the package id and the chosen item id to
 * DataManager.UseSelectedPackage and then closes. Use with nothing selected shows a notice and
 * leaves the popup open.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UIItem
{
    public class UISelectedPackageController : UILayerController
    {
        private UISelectedPackageView _view;
        private int _itemId;
        private UIItemController _selectedItem;

        protected UISelectedPackageController(List<object> arguments) : base(arguments)
        {

        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UISelectedPackageView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UISelectedPackageView>();
            _view.InitView();
            _itemId = (int)_arguments[0];
            _view.CloseBtn.SetClick(CloseSelf);
            _view.UseBtn.SetClick(OnUseClick);
            UpdateContentList();
        }

        private void UpdateContentList()
        {
            var packageConfig = GameBase.Locator.ConfigManager.GetPackage(_itemId);
            
            // Clears previously built icons so a rebuild does not stack duplicates.
            RemoveAllWidget();
            foreach (var item in packageConfig.ContentList)
            {
                UIItemController itemIcon = new UIItemController(new List<object>{item.Type, item.ItemId, item.Count});
                AddWidget(itemIcon);
                itemIcon.Root = _view.ItemNode;
                // SetItemClick stores the action, so it reaches the button whether or not the icon
                // has loaded yet. Each iteration captures its own itemIcon, so every lambda
                // selects its own entry.
                itemIcon.SetItemClick(()=>OnItemClick(itemIcon));
            }
        }

        private void OnItemClick(UIItemController item)
        {
            // The previous icon is deselected first, so at most one selection widget exists at a
            // time.
            if (_selectedItem != null)
            {
                _selectedItem.SetSelected(false);
            }
            item.SetSelected(true);
            _selectedItem = item;
        }

        private void OnUseClick()
        {
            if (_selectedItem == null)
            {
                GameBase.Locator.NoticeManager.OnNotice("请选择一个物品");
                return;
            }

            GameBase.Locator.DataManager.UseSelectedPackage(_itemId, _selectedItem.ItemId);
            CloseSelf();
        }
        
        public static UISelectedPackageController CreateWindow(List<object> arguments)
        {
            return new UISelectedPackageController(arguments);
        }
    }
}
