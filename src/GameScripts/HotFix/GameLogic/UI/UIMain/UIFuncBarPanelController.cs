/*
 * Fills a function bar with the player's level, exp progress, build material count and remaining
 * tower slots. It also wires the bar's buttons to windows and registers red-dot markers. Inited
 * runs each update once, then uses the first argument to switch the More button between settings
 * mode and bag mode. Later changes arrive through the events added in AddListeners, and
 * OnHandleEventMessage refreshes only the parts each event affects. Tech, task and collection
 * buttons are grayed and guarded by function-open checks, while the bag button always opens its
 * window.
 */
using System.Collections.Generic;
using GameScripts.Enum;
using UI;
using UniFramework.Event;
using UnityEngine;
using YooAsset;
using static GameScripts.EventDefines.GameEventDefine;

namespace GameScripts.UI.UIMain
{
    public class UIFuncBarPanelController : UIWidgetController
    {
   
        private UIFuncBarPanelView _view;

        public UIFuncBarPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIFuncBarPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIFuncBarPanelView>();
            UpdatePlayerLevel();
            UpdatePlayerExp();
            UpdateFuncOpen();
            BtnAddListener();
            UpdateItemCount();
            UpdateBuildCount();
            // When present, the first argument must be a boxed bool for the unboxing cast to
            // succeed. Null or empty arguments give the ordinary, non-bag layout.
            bool isBag = (_arguments != null && _arguments.Count > 0 && (bool)_arguments[0]);
            UpdateIsBag(isBag);
            RegisterRedDot();
        }

        /// <summary>
        /// In bag mode the More button closes the bag window instead of opening settings, so the
        /// same bar serves both screens.
        /// </summary>
        private void UpdateIsBag(bool isBag)
        {
            _view.SetIsBag(isBag);
            if (!isBag)
            {
                _view.MoreBtn.SetClick(() =>
                {
                    GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.SETTING, null);
                });
            }
            else
            {
                _view.MoreBtn.SetClick(() =>
                {
                    GameBase.Locator.UIManager.CloseWindow(WINDOWSIGN.BAG);
                });
            }
        }

        private void UpdateItemCount()
        {
            int itemId = CodeConfig.BuildMaterialItemId;
            var itemConfig = GameBase.Locator.ConfigManager.GetItem((int) ITEM_TYPE.Noraml, itemId);
            int count = GameBase.Locator.DataManager.GetItemValueCount(itemId);
            // The label joins the configured name of the build material with the player's current
            // count of it.
            _view.BuildMatCountLabel.text = $"{itemConfig.Name}:{count}";
        }

        private void UpdateBuildCount()
        {
            int buildCount = GameBase.Locator.DataManager.TowerSaveDataList.Count;
            int maxCount = GameScripts.GameFunc.CoreFunc.GetMaxTowerCount();
            // Shows the remaining slots as the maximum minus the towers already saved. For
            // example, a maximum of 10 with 7 towers shows 3.
            _view.BuildLimitLabel.text = $"可建造数量:{maxCount - buildCount}";
        }

        private void RegisterRedDot()
        {
            // Each red-dot key maps to a button transform and the offset for its marker, and is
            // recorded before the matching Register call.
            RedDotRootDic["Tech"] =(_view.TechBtn.transform, new Vector2(30, 41));
            GameBase.Locator.RedDotManager.Register("Tech", this);
            RedDotRootDic["Bag"] =(_view.BagBtn.transform, new Vector2(30, 41));
            GameBase.Locator.RedDotManager.Register("Bag", this);
            RedDotRootDic["DailyTask"] =(_view.TaskBtn.transform, new Vector2(30, 41));
            GameBase.Locator.RedDotManager.Register("DailyTask", this);
            RedDotRootDic["Treasure"] =(_view.CollectionBtn.transform, new Vector2(30, 41));
            GameBase.Locator.RedDotManager.Register("Treasure", this);
        }

        private void BtnAddListener()
        {
            _view.TechBtn.SetClick(OnTechBtnClick);
            _view.BagBtn.SetClick(OnBagBtnClick);
            _view.TaskBtn.SetClick(OnDailyTaskBtnClick);
            _view.CollectionBtn.SetClick(OnCollectionClick);
        }

        private void UpdatePlayerLevel()
        {
            _view.LevelLabel.text = GameBase.Locator.DataManager.Level.ToString();
        }

        private void UpdatePlayerExp()
        {
            int lastExp = 0;
            int currLevel = GameBase.Locator.DataManager.Level;
            if (currLevel > 1)
            {
                lastExp = GameBase.Locator.ConfigManager.GetPlayerLevel(currLevel - 1).Exp;
            }

            int currExp = GameBase.Locator.ConfigManager.GetPlayerLevel(currLevel).Exp;
            int currentTotalExp = GameBase.Locator.DataManager.PlayerExp;
            // Progress is measured within the current level, with each level's Exp treated as a
            // cumulative total. With level 2 at 100, level 3 at 250 and 175 total exp at level 3,
            // progress is (175-100)/(250-100) = 0.5. Level 1 uses 0 as its lower bound.
            float progress = (float)(currentTotalExp - lastExp) / (currExp - lastExp);
            Debug.Log($"UpdatePlayerExp {progress} {currentTotalExp} {lastExp} {currExp}");
            _view.SetExpProgress(progress);
        }

        private void OnTechBtnClick()
        {
            // The click returns early when CheckFuncOpen reports the function closed, so the
            // window opens only for unlocked features.
            if (!GameScripts.GameFunc.CommonFunc.CheckFuncOpen((int)FUNCTION.Tech))
            {
                return;
            }
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.TECH, null);
        }

        private void OnBagBtnClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.BAG, null);
        }

        private void OnDailyTaskBtnClick()
        {
            if (!GameScripts.GameFunc.CommonFunc.CheckFuncOpen((int)FUNCTION.DailyTask))
            {
                return;
            }
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.DAILY_TASK, null);
        }

        private void OnCollectionClick()
        {
            // The collection window covers three functions, so the check receives all three ids.
            var funcOpenIdList = new List<int> { (int)FUNCTION.Treasure, (int)FUNCTION.Gallery, (int)FUNCTION.Achievement };
            if (!GameScripts.GameFunc.CommonFunc.CheckFuncOpen(funcOpenIdList))
            {
                return;
            }
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.COLLECTION, null);
        }

        private void UpdateFuncOpen()
        {
            _view.TechBtn.SetGray(!GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Tech));
            _view.TaskBtn.SetGray(!GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.DailyTask));
            // The collection button is grayed only when all three of its functions are closed; if
            // any one is open, it stays active.
            _view.CollectionBtn.SetGray(!GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Gallery) 
                && !GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Treasure) && 
                !GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)FUNCTION.Achievement));
        }


        protected override void AddListeners()
        {
            _eventGroup.AddListener<PlayerLevelUpEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<PlayerExpUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<ItemUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<BuildTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<RemoveTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<CoreTechUnlockEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            // A level-up refreshes the level label and the unlock states. Exp progress is
            // refreshed only by its own event.
            if (message is PlayerLevelUpEvent)
            {
                UpdatePlayerLevel();
                UpdateFuncOpen();
            }
            else if (message is PlayerExpUpdateEvent)
            {
                UpdatePlayerExp();
            }
            else if(message is ItemUpdateEvent itemUpdateEvent)
            {
                // Updates for other items are ignored because the bar shows only the build
                // material.
                if(itemUpdateEvent.ItemId == CodeConfig.BuildMaterialItemId)
                {
                    UpdateItemCount();
                }
            }
            else if (message is BuildTowerEvent || message is RemoveTowerEvent)
            {
                UpdateBuildCount();
            }
            else if(message is CoreTechUnlockEvent)
            {
                UpdateBuildCount();
            }
        }
    }
}
