/*
 * Shows one shop slot, keyed by the shop item id passed as the first argument. UpdateInfo reads
 * price, discount and sold state from save data and the cost and gain items from config, then
 * fills the cost icon, price button and discount. It rebuilds the child item widget for the gained
 * item and greys out and unbinds the buy button when the item is sold. UpdateInfo is public and
 * can be called again to refresh the slot.
 */
using System;
using System.Collections.Generic;
using GameBase;
using GameScripts;
using GameScripts.UI.UIItem;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIShopCellController : UIWidgetController
    {
        private UIShopCellView _view;
        private int _shopItemId;
        private bool _isSold = false;

        public UIShopCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIShopCell";
            // The first argument must be a boxed int; any other type makes the cast throw.
            _shopItemId = (int)_arguments[0];
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIShopCellView>();

            // An id of 0 leaves the view unfilled.
            if (_shopItemId == 0) return;
            
            UpdateInfo();
        }

        public void UpdateInfo()
        {
            var shopItemSaveData = Locator.DataManager.GetShopItem(_shopItemId);
            Debug.Log($"shopItemSaveData: Id={shopItemSaveData.Id}, Discount={shopItemSaveData.Discount}, Price={shopItemSaveData.Price}, State={shopItemSaveData.State}");
            var discount = shopItemSaveData.Discount;
            var state = shopItemSaveData.State;
            
            var costItem = Locator.ConfigManager.GetShopItem(_shopItemId).CostItem;
            var costItemConfig = Locator.ConfigManager.GetItem(costItem.Type, costItem.ItemId);
            _view.Icon.SpriteName = costItemConfig.Icon;
            // _isSold must be set before UpdateState, which reads it.
            _isSold = state == (int)GameScripts.Enum.SHOP_ITEM_STATE.SOLD;
            _view.BuyBtn.SetString(shopItemSaveData.Price.ToString());
            // Price text and click are rebound each call, which lets an unsold item recover after
            // UpdateState changed them.
            _view.BuyBtn.SetClick(OnBuyClick);
            _view.SetDiscount(discount);
            
            UpdateIcon();
            UpdateState();
        }

        private void UpdateIcon()
        {
            // Clearing old children first keeps repeated UpdateInfo calls from stacking item
            // icons.
            RemoveAllWidget();
            var gainItem = Locator.ConfigManager.GetShopItem(_shopItemId).GainItem;
            var arguments = new List<object>();
            arguments.Add(gainItem.Type);
            arguments.Add(gainItem.ItemId);
            arguments.Add(gainItem.Count);
            // UIItemController receives gain type, item id and count in that order.
            var uiItemController = new UIItemController(arguments);
            uiItemController.Position = Vector2.zero;
            uiItemController.SetAnchorCenter();
            AddWidget(uiItemController);
            // Root is assigned after AddWidget, the same order used for every child widget in
            // these files.
            uiItemController.Root = _view.IconRoot;
        }

        private void UpdateState()
        {
            _view.BuyBtn.SetGray(_isSold);
            _view.Icon.IsGray = _isSold;
            _view.BuyBtn.text.color = _isSold ? Color.gray : GameUtils.HexToColor("#97F4EA");

            // Unsold items stop here; sold ones get a fixed label in place of the price and lose
            // the click handler.
            if (!_isSold) return;
            _view.BuyBtn.SetString("已售");
            _view.BuyBtn.RemoveClick();
        }

        private void OnBuyClick()
        {
            Locator.DataManager.ShopItemBuyOperation(_shopItemId);
        }
    }
}
