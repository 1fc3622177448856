/*
 * Drives one row of the ad-reward list. The first constructor argument is an ad entry id, and
 * Inited reads it once the prefab is loaded. The row shows the entry's first reward as an item
 * widget, a remaining/maximum counter, and a watch button that asks the ad manager to play that
 * ad. UpdateCount is public so the owning window can re-read the watched count after it changes.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.GameAgent;
using GameScripts.UI.UIItem;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.Events;
using Cfg = cfg;

namespace UI.UIAdWatchReward
{
    public class UIAdWatchRewardCellController : UIWidgetController
    {
        private UIAdWatchRewardCellView _view;
        private int _adWatchId;
        private bool _isOver;
        public UIAdWatchRewardCellController(List<object> arguments) : base(arguments)
        {

        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIAdWatchRewardCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIAdWatchRewardCellView>();
            // The cast is an unboxing, so the argument must be a boxed int exactly.
            _adWatchId = (int)_arguments[0];
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            _view.WatchBtn.SetClick(OnWatchClick);
            UpdateIcon();
            UpdateCount();
        }

        private void UpdateIcon()
        {
            Cfg.AdvEntry advEntry = Locator.ConfigManager.GetAdvEntry(_adWatchId);
            // An entry with an empty reward list shows no icon.
            if (advEntry.RewardList.Count <= 0)
            {
                return; 
            }
            var value = advEntry.RewardList[0];
            var argument = new List<object>();
            argument.Add(value.Type);
            argument.Add(value.ItemId);
            argument.Add(value.Count);
            var itemController = new UIItemController(argument);
            itemController.Position = Vector2.zero;
            itemController.SetAnchorCenter();
            AddWidget(itemController);
            itemController.Root = _view.IconRoot;
        }

        public void UpdateCount()
        {
            var maxCount = Locator.ConfigManager.GetAdvEntry(_adWatchId).Count;
            var curCount = Locator.DataManager.GetAdvWatchValue(_adWatchId);
            // Example: max 5 and watched 2 shows 3/5; watched 5 or more gives 0 or less, marks the
            // row over, and grays the button.
            var remainCount = maxCount - curCount;
            _view.CountLabel.text = $"{remainCount}/{maxCount}";
            _isOver = remainCount <= 0;
            UpdateState();
        }

        private void UpdateState()
        {
            _view.WatchBtn.SetGray(_isOver);
        }

        private void OnWatchClick()
        {
            Locator.AdvManager.PlayAdv(_adWatchId, null);
        }
    }
}
