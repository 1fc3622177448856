/*
 * Daily login popup. On open it binds the mask and close button to closing, builds one cell widget
 * per day of the current round and one box widget per cumulative reward, then sets the cumulative
 * progress bar. The round comes from today's login entry in config, so only that round's days are
 * listed. Both cumulative and daily login update events only refresh the progress bar; cells and
 * boxes are built in OnOpen alone.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using static GameScripts.EventDefines.GameEventDefine;
using cfg;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UIDailyLoginController : UILayerController
    {
        private UIDailyLoginView _view;
        private int _itemId;

        public UIDailyLoginController(List<object> arguments) : base(arguments)
        { }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIDailyLoginView";
        }

        /// <summary>
        /// Each OnOpen call adds a fresh set of cell and box widgets under the content and box
        /// roots.
        /// </summary>
        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIDailyLoginView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);

            UpdateList();
            UpdateCumulativeReward();
            UpdateCumulativeProgress();
        }

        private void UpdateList()
        {
            var todayId = GameBase.Locator.DataManager.GetTodayDailyLoginId();
            var todayConfig = GameBase.Locator.ConfigManager.GetDailyLogin(todayId);
            // Today's entry serves only to find its Round; every config entry in that round
            // becomes a cell, in the order the config returns them.
            var currentRound = todayConfig.Round;

            var currentRoundList = GameBase.Locator.ConfigManager.GetDailyLoginListByRound(currentRound);
            foreach (var item in currentRoundList)
            {
                UIDailyLoginCellController uIControl = new UIDailyLoginCellController(new List<object> { item.Id });
                AddWidget(uIControl);
                uIControl.Root = _view.ContentRoot;
            }
        }

        private void UpdateCumulativeReward()
        {
            var list = GameBase.Locator.ConfigManager.GetDailyLoginCumulativeList();
            foreach (var item in list)
            {
                // Only the cumulative entry's id is passed to each box widget.
                UICumulativeBoxController uIControl = new UICumulativeBoxController(new List<object> { item.Id });
                AddWidget(uIControl);
                uIControl.Root = _view.BoxRoot;
            }
        }

        private void UpdateCumulativeProgress()
        {
            var max = GameBase.Locator.ConfigManager.DailyLoginCumulativeMax;
            var currentCount = GameBase.Locator.DataManager.GetDailyLoginCumulativeCount();
            // Count 1 maps to 0 and a count equal to max maps to 1: with max 7 and 4 days logged,
            // (4 - 1) / (7 - 1) = 0.5. Casting the numerator to float keeps the division from
            // truncating to 0.
            _view.CumulativeBar.SetValue((float)(currentCount - 1) / (max - 1));
        }


        public static UIDailyLoginController CreateWindow(List<object> arguments)
        {
            return new UIDailyLoginController(arguments);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<DailyLoginCumulativeUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<DailyLoginUpdateEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// Both event types lead to the same progress refresh; neither rebuilds the day cells or
        /// the boxes.
        /// </summary>
        void OnHandleEventMessage(IEventMessage message)
        {
            if (message is DailyLoginCumulativeUpdateEvent)
            {
                UpdateCumulativeProgress();
            }
            else if (message is DailyLoginUpdateEvent)
            {
                UpdateCumulativeProgress();
            }
        }
    }
}
