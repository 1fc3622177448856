/*
 * Shows one day of the daily login calendar with its reward item. Inited shows the day number and
 * builds an item widget from the config's first reward. UpdateDisplay then compares this cell's id
 * with today's id to choose the picked, locked or pickable state. A click calls the data manager's
 * daily login operation without passing the cell's id.
 */
using cfg;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.UI.UIItem;
using System.Collections.Generic;
using TMPro;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UIDailyLoginCellController : UIWidgetController
    {
        private UIDailyLoginCellView _view;
        private UIItemController _item;
        private int _dailyLoginId;

        public UIDailyLoginCellController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIDailyLoginCell";
        }
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIDailyLoginCellView>();
            _dailyLoginId = (int)_arguments[0];

            var dailyLoginConfig = GameBase.Locator.ConfigManager.GetDailyLogin(_dailyLoginId);
            _view.SetDayText(dailyLoginConfig.Day.ToString());
            // Only the first reward is shown; an empty RewardList throws here.
            TypeItemValue typeItemValue = dailyLoginConfig.RewardList[0];
            _item = new UIItemController(new List<object>() { typeItemValue.Type, typeItemValue.ItemId, typeItemValue.Count });
            // Centers the item at the origin of its parent slot.
            _item.Position = Vector2.zero;
            _item.SetAnchorCenter();
            AddWidget(_item);
            _item.Root = _view.ItemRoot;
            _view.Button.SetClick(OnClick);

            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            var isPicked = GameBase.Locator.DataManager.GetIsTodayLoginRewardPicked();
            var todayId = GameBase.Locator.DataManager.GetTodayDailyLoginId();
            // Ids before today always show as picked, ids after today as locked, and today's id
            // depends on isPicked. For example, if today is id 3: cell 2 shows picked, cell 4
            // locked, and cell 3 pickable until its reward is taken.
            if (_dailyLoginId < todayId)
            {
                _view.SetPicked();
                _item.SetGray(true);
            }
            else if (_dailyLoginId > todayId)
            {
                _view.SetEnablePick(false);
            }
            else
            {
                if (isPicked)
                {
                    _view.SetPicked();
                    _item.SetGray(true);
                }
                else
                {
                    _view.SetEnablePick(true);
                }

            }
        }

        private void OnClick()
        {
            // The call carries no id, so every cell triggers the same operation.
            GameBase.Locator.DataManager.DailyLoginOperation();
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<DailyLoginUpdateEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is DailyLoginUpdateEvent e)
            {
                // Only the cell whose id matches the event redraws; the other cells keep their
                // state.
                if (e.Id == _dailyLoginId)
                {
                    UpdateDisplay();
                }
            }
        }
    }
}
