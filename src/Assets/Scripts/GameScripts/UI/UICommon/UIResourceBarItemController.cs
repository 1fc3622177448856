/*
 * Widget for one currency in the resource bar. Its first argument is a VALUE_ITEM_TYPE whose
 * numeric value also serves as the item id; the label shows the held count, with energy shown
 * against the configured maximum. A click opens the energy purchase window for energy and the ad
 * reward window for any other currency, and ItemUpdateEvent messages for the same id redraw the
 * label.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using UI;
using GameScripts.Enum;
using static GameScripts.EventDefines.GameEventDefine;

namespace GameScripts.UI.UICommon
{
    public class UIResourceBarItemController : UIWidgetController
    {
        private UIResourceBarItemView _view;
        private VALUE_ITEM_TYPE _valueItemType;
        public UIResourceBarItemController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            _prefabPath = "UIResourceItem";
            // The type is read in Init, before the view exists; the unboxing cast needs a boxed
            // VALUE_ITEM_TYPE or its underlying integer type.
            _valueItemType = (VALUE_ITEM_TYPE)_arguments[0];
        }
        protected override void Inited()
        {
            _view = _viewObj.GetComponent<UIResourceBarItemView>();
            _view.btn.SetClick(OnClick);
            UpdateLabel();
        }

        private void OnClick()
        {
            //点击充值
            if (_valueItemType == VALUE_ITEM_TYPE.Energy)
            {
                GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.ENERGY_PURCHASE, null);
            }
            else
            {
                GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.AD_WATCH_REWARD, null);
            }
        }

        private void UpdateLabel()
        {
            // The enum value is the item id for both the Noraml item config lookup and the held
            // count, so an enum member with value 3 reads item 3.
            var itemId = (int)_valueItemType;
            var itemConfig = GameBase.Locator.ConfigManager.GetItem((int)ITEM_TYPE.Noraml, itemId);
            var count = GameBase.Locator.DataManager.GetItemValueCount(itemId);
            _view.SetImage(itemConfig.Icon);
            if (itemId == (int)VALUE_ITEM_TYPE.Energy)
            {
                var maxEnergy = GameBase.Locator.ConfigManager.GetGlobalConfig().MaxEnergy;
                // Energy shows as count/max, e.g. 40/100 when 40 is held and the global MaxEnergy
                // is 100; every other currency shows the bare count.
                _view.SetText($"{count}/{maxEnergy}");
            }
            else
            {
                _view.SetText(count.ToString());
            }
        }


        protected override void AddListeners()
        {
            _eventGroup.AddListener<ItemUpdateEvent>(OnHandleEventMessage);
        }

        void OnHandleEventMessage(IEventMessage message)
        {
            if (message is ItemUpdateEvent e)
            {
                // Only updates whose ItemId matches this widget's currency redraw it; updates for
                // other items are ignored.
                if (e.ItemId == (int)_valueItemType)
                {
                    UpdateLabel();
                }
            }
        }

    }
}
