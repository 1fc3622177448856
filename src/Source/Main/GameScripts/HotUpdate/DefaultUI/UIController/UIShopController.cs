/*
 * Shop window. After the prefab loads, it builds one cell per saved shop item in ascending id
 * order. It also shows how many refresh ads remain for entry ADV_ID and passes the shop function
 * id to AddDailyRefreshValueOperation. A buy event updates only the bought item's cell, found in
 * _shopCellDic. A shop refresh event rebuilds every cell and the counter.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EventDefines;
using GameScripts.GameData;
using GameScripts.UI.UIItem;
using UniFramework.Event;
using UnityEngine.Events;
using Cfg = cfg;

namespace UI
{
    public class UIShopController : UILayerController
    {
        private UIShopView _view;
        private Dictionary<int, UIShopCellController> _shopCellDic = new Dictionary<int, UIShopCellController>();
        /// <summary>
        /// Ad entry for shop refreshes; both the refresh button and the remaining counter use it.
        /// </summary>
        const int ADV_ID = 10;
        protected UIShopController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIShopView";
        }

        public static UIShopController CreateWindow(List<object> arguments)
        {
            return new UIShopController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIShopView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.AdvRefreshBtn.SetClick(OnAdvWatchRefreshClick);

            RefreshShopItemList();
            UpdateAdvWatchCount();

            Locator.DataManager.AddDailyRefreshValueOperation((int)GameScripts.Enum.FUNCTION.Shop);
        }

        private void RefreshShopItemList()
        {
            // Removes the old cells so a rebuild after a refresh event does not stack them;
            // dictionary entries for ids still present are replaced below.
            RemoveAllWidget();
            var dataList = Locator.DataManager.GetShopItemSaveDataList();
            // Example: saved ids 3, 1, 2 appear as cells 1, 2, 3.
            dataList.Sort((ShopItemSaveData item1, ShopItemSaveData item2) =>
            {
                return item1.Id.CompareTo(item2.Id);
            });
            foreach (var data in dataList)
            {
                var wgtArguments = new List<object>();
                wgtArguments.Add(data.Id);
                var cell = new UIShopCellController(wgtArguments);
                AddWidget(cell);
                cell.Root = _view.ContentRoot;
                _shopCellDic[data.Id] = cell;
                UnityEngine.Debug.Log("Log Shop Item Id: " + data.Id);
            }
        }

        private void OnAdvWatchRefreshClick()
        {
            Locator.AdvManager.PlayAdv(ADV_ID, null);
        }

        private void UpdateAdvWatchCount()
        {
            var maxCount = Locator.ConfigManager.GetAdvEntry(ADV_ID).Count;
            var curCount = Locator.DataManager.GetAdvWatchValue(ADV_ID);
            // Example: max 3 and watched 1 shows 2/3.
            _view.RefreshCountLabel.text = $"{maxCount - curCount}/{maxCount}";
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.ShopItemBuyEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.ShopRefreshEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is GameEventDefine.ShopItemBuyEvent itemBuyEvent)
            {
                var itemId = itemBuyEvent.ItemId;
                // A buy event for an item with no cell is ignored.
                if (_shopCellDic.ContainsKey(itemId))
                {
                    _shopCellDic[itemId].UpdateInfo();
                }
            }
            else if (message is GameEventDefine.ShopRefreshEvent)
            {
                RefreshShopItemList();
                UpdateAdvWatchCount();
            }
        }
    }
}
