/*
 * Manages a top bar of five function buttons: each is shown only while its function is open, and
 * each click opens the matching window. Inited loads the view, wires the clicks, sets visibility
 * and registers red-dot markers for daily login and for the daily refresh of shop, treasure and
 * endless. The endless button first checks for a saved endless run and may route through a confirm
 * window. A level-up event recomputes which buttons are visible.
 */
using System;
using System.Collections.Generic;
using GameScripts.Enum;
using GameScripts.EventDefines;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIMain
{
    public class UIFuncTopPanelController : UIWidgetController
    {
   
        private UIFuncTopPanelView _view;

        public UIFuncTopPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIFuncTopPanelView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIFuncTopPanelView>();
            _view.InitView();
            _view.ShopBtn.SetClick(OnShopClick);
            _view.DaySignBtn.SetClick(OnDaySigninClick);
            _view.TreasureBtn.SetClick(OnTreasureClick);
            _view.EndlessBtn.SetClick(OnEndlessClick);
            _view.AdWatchBtn.SetClick(OnAdWatchClick);
            // Visibility is set before the red dots are registered, and each button stays hidden
            // while its function is closed.
            UpdateBtnState();
            RedDotRootDic["DailyLogin"] =(_view.DaySignBtn.transform, new Vector2(28, 28));
            GameBase.Locator.RedDotManager.Register("DailyLogin", this);
            // The three DailyRefresh entries share one red-dot name and are told apart by a
            // sub-key, which is the function id as a string, such as the Shop id.
            string shopRefreshKey = ((int)FUNCTION.Shop).ToString();
            RecordRedDotRoot("DailyRefresh", shopRefreshKey, _view.ShopBtn.transform, new Vector2(28, 28));
            GameBase.Locator.RedDotManager.Register("DailyRefresh", shopRefreshKey, this);
            string treasureRefreshKey = ((int)FUNCTION.Treasure).ToString();
            RecordRedDotRoot("DailyRefresh", treasureRefreshKey, _view.TreasureBtn.transform, new Vector2(28, 28));
            GameBase.Locator.RedDotManager.Register("DailyRefresh", treasureRefreshKey, this);
            string endlessRefreshKey = ((int)FUNCTION.Endless).ToString();
            RecordRedDotRoot("DailyRefresh", endlessRefreshKey, _view.EndlessBtn.transform, new Vector2(28, 28));
            GameBase.Locator.RedDotManager.Register("DailyRefresh", endlessRefreshKey, this);
        }

        private void UpdateBtnState()
        {
            bool isOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.DailyLogin);
            _view.DaySignBtn.gameObject.SetActive(isOpen);
            isOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Shop);
            _view.ShopBtn.gameObject.SetActive(isOpen);
            isOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Treasure);
            _view.TreasureBtn.gameObject.SetActive(isOpen);
            isOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Endless);
            _view.EndlessBtn.gameObject.SetActive(isOpen);
            isOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.AdWatch);
            _view.AdWatchBtn.gameObject.SetActive(isOpen);
        }

        private void OnDaySigninClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.DAILY_SIGNIN, null);
        }

        private void OnTreasureClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.TREASURE_HUNT, null);
        }


        private void OnShopClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.SHOP, null);
        }

        private void OnAdWatchClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.AD_WATCH_REWARD, null);
        }

        /// <summary>
        /// If an unfinished endless run is saved, a confirm window receives the prompt and an
        /// Action that opens the endless window. Otherwise the endless window opens directly.
        /// </summary>
        private void OnEndlessClick()
        {
            if (GameBase.Locator.DataManager.GetIsEndlessDataSave())
            {
                GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.CONFIRM, new List<object> { "是否继续上次未完成的无尽模式？",
                    new Action(() =>
                    {
                        GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.ENDLESS, null);
                    }) });
            }
            else
            {
                GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.ENDLESS, null);
            }
        }


        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.PlayerLevelUpEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            if (message is GameEventDefine.PlayerLevelUpEvent)
            {
                // Level-up is the only event handled here. It re-runs UpdateBtnState so the
                // buttons follow any change in function-open state.
                UpdateBtnState();
            }
        }
    }
}
