/*
 * Shows one cumulative login reward box. The id argument selects a config whose Count is the
 * number of login days needed. UpdateDisplay enables the box only when the cumulative count has
 * reached that threshold and the reward is still unpicked, and shows the picked mark separately. A
 * click passes the id to the data manager, and the box redraws only when a cumulative or daily
 * login update event arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UniFramework.Event;
using static GameScripts.EventDefines.GameEventDefine;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UICumulativeBoxController : UIWidgetController
    {
        private UICumulativeBoxView _view;
        private int _id;

        public UICumulativeBoxController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICumulativeBox";
        }
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICumulativeBoxView>();
            // The first argument must be a boxed int.
            _id = (int)_arguments[0];

            var config = GameBase.Locator.ConfigManager.GetDailyLoginCumulative(_id);
            _view.SetValue(config.Count);
            _view.Button.SetClick(OnBtnClick);
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            var currentCount = GameBase.Locator.DataManager.GetDailyLoginCumulativeCount();
            var isPicked = GameBase.Locator.DataManager.GetIsCumulativeRewardPicked(_id);
            var config = GameBase.Locator.ConfigManager.GetDailyLoginCumulative(_id);
            // For example, with Count 7 and 5 days logged the box stays disabled. At 7 days and
            // unpicked it is enabled. Once picked it is disabled and marked picked.
            _view.SetEnable(currentCount >= config.Count && !isPicked);
            _view.SetPicked(isPicked);
        }

        private void OnBtnClick()
        {
            GameBase.Locator.DataManager.DailyLoginCumulativeOperation(_id);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<DailyLoginCumulativeUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<DailyLoginUpdateEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            // Both event types redraw the same way, and no id is checked, so every box refreshes.
            if (message is DailyLoginCumulativeUpdateEvent)
            {
                UpdateDisplay();
            }
            else if (message is DailyLoginUpdateEvent)
            {
                UpdateDisplay();
            }
        }
    }
}
