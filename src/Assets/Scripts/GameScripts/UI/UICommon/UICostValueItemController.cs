/*
 * Widget that shows one cost entry as an icon with an owned/required count. The cost is the first
 * argument; Inited looks up the item's icon in config, makes a click open the item's details, and
 * colors the count by whether the player holds enough.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UICostValueItemController : UIWidgetController
    {
        private UICostValueItemView _view;
        private cfg.TypeItemValue _costValue;
        public UICostValueItemController(List<object> arguments) : base(arguments)
        { }

        protected override void Init()
        {
            _prefabPath = "UICostValueItem";
        }
        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UICostValueItemView>();
            // _arguments[0] must be a boxed cfg.TypeItemValue; the config lookup uses both its
            // type and id, while the owned count uses only the id.
            _costValue = (cfg.TypeItemValue)_arguments[0];
            var costItemConfig = GameBase.Locator.ConfigManager.GetItem(_costValue.Type, _costValue.ItemId);
            _view.SetSprite(costItemConfig.Icon);
            _view.SetButtonClick(OnItemClick);
            UpdateCount();
        }

        private void UpdateCount()
        {
            var currentCount = GameBase.Locator.DataManager.GetItemValueCount(_costValue.ItemId);
            var costCount = _costValue.Count;
            // Green when owned meets or exceeds the cost, red otherwise: 5 owned against a cost of
            // 5 shows a green 5/5, 3 against 5 a red 3/5. In this file UpdateCount runs only from
            // Inited.
            var color = currentCount >= costCount ? "#35FF00" : "#FF3800";
            _view.SetText($"<color={color}>{currentCount}/{costCount}</color>");
        }

        private void OnItemClick()
        {
            GameBase.Locator.UIManager.ViewItem(_costValue.Type, _costValue.ItemId, false);
        }
    }
}
