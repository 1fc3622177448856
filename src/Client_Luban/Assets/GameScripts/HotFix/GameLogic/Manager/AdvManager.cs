/*
 * Plays rewarded auto-loading video ads through the ad SDK and applies an effect taken from ad
 * config when the SDK reports a reward. Init turns on SDK debug logging, starts the SDK,
 * subscribes handlers to the rewarded auto-video client events and registers one placement for
 * auto-loading. PlayAdv checks that an ad is ready, stores the requested ad id and parameters in
 * fields, checks the watch limit and then shows the ad. The reward callback later reads those same
 * fields, so a second PlayAdv before the reward arrives replaces what the reward applies to.
 */
using AnyThinkAds.Api;
using cfg;
using cfg.Game;
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using System.Collections.Generic;
using UnityEngine;

namespace GameScripts
{
    public class AdvManager
    {
        private const string PLACEMENT_ID = "YOUR_PLACEMENT_ID";

        /// <summary>
        /// Ad config id from the most recent PlayAdv that passed the readiness check;
        /// GetIsEnableWatch and OnAdvWatchFinish both look up their config entry with it.
        /// </summary>
        private int _advId;
        /// <summary>
        /// Extra arguments from the last PlayAdv; only the DoubleReward case reads it, expecting
        /// element 0 to be a List&lt;TypeItemValue&gt;.
        /// </summary>
        private List<object> _paramList;

        public void Init()
        {
            _advId = 0;

            //设置调试模式
            ATSDKAPI.setLogDebug(true);

            //初始化SDK
            ATSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY");

            //添加自动加载广告的广告位ID
            AddAutoLoadAdPlacementID();
        }

        /// <summary>
        /// Handlers are attached with +=, so each call adds one more subscription per event.
        /// </summary>
        private void AddAutoLoadAdPlacementID()
        {
            //设置自动加载广告成功的回调
            ATRewardedAutoVideo.Instance.client.onAdLoadEvent += OnAdLoad;
            //设置自动加载广告失败的回调
            ATRewardedAutoVideo.Instance.client.onAdLoadFailureEvent += OnAdLoadFail;
            //设置自动加载广告播放开始的回调
            ATRewardedAutoVideo.Instance.client.onAdVideoStartEvent += OnAdVideoStartEvent;
            //设置自动加载广告播放结束的回调
            ATRewardedAutoVideo.Instance.client.onAdVideoEndEvent += OnAdVideoEndEvent;
            //设置自动加载广告播放失败的回调
            ATRewardedAutoVideo.Instance.client.onAdVideoFailureEvent += OnAdVideoPlayFail;
            //设置自动加载广告被点击的回调
            ATRewardedAutoVideo.Instance.client.onAdClickEvent += OnAdClick;
            //设置能获得奖励的回调
            ATRewardedAutoVideo.Instance.client.onRewardEvent += OnReward;
            //设置自动加载广告被关闭的回调
            ATRewardedAutoVideo.Instance.client.onAdVideoCloseEvent += OnAdVideoClosedEvent;

            string[] placements = new string[] { PLACEMENT_ID };
            ATRewardedAutoVideo.Instance.addAutoLoadAdPlacementID(placements);
        }

        private void OnAdVideoClosedEvent(object sender, ATAdRewardEventArgs e)
        {
        }

        /// <summary>
        /// Rewards are granted only from this reward signal; the close, end and other handlers do
        /// nothing.
        /// </summary>
        private void OnReward(object sender, ATAdEventArgs e)
        {
            OnAdvWatchFinish();
        }

        private void OnAdClick(object sender, ATAdEventArgs e)
        {
        }

        private void OnAdVideoPlayFail(object sender, ATAdErrorEventArgs e)
        {
        }

        private void OnAdVideoEndEvent(object sender, ATAdEventArgs e)
        {
        }

        private void OnAdVideoStartEvent(object sender, ATAdEventArgs e)
        {
        }

        private void OnAdLoadFail(object sender, ATAdErrorEventArgs e)
        {
        }

        private void OnAdLoad(object sender, ATAdEventArgs e)
        {
        }

        public void PlayAdv(int id, List<object> paramList = null)
        {
            // When no ad is ready it notifies the player, raises AdNoLoadEvent and returns before
            // touching the fields, so they keep their previous values.
            if (!ATRewardedAutoVideo.Instance.autoLoadRewardedVideoReadyForPlacementID(PLACEMENT_ID))
            {
                Locator.NoticeManager.OnNotice("广告未准备好");
                AdEventDefine.AdNoLoadEvent.SendEventMessage();
                return;
            }

            // Stored before the limit check because GetIsEnableWatch reads _advId; when the limit
            // blocks, the fields are still updated but no ad is shown.
            _advId = id;
            _paramList = paramList;

            if (!GetIsEnableWatch()) return;

            ShowAutoAd();
        }
        
        /// <summary>
        /// Public and skips both the readiness and limit checks; AdPlayEvent is raised before the
        /// show request.
        /// </summary>
        public void ShowAutoAd()
        {
            AdEventDefine.AdPlayEvent.SendEventMessage();
            ATRewardedAutoVideo.Instance.showAutoAd(PLACEMENT_ID);
        }

        /// <summary>
        /// 是否可以进行观看
        /// </summary>
        /// <returns></returns>
        private bool GetIsEnableWatch() 
        {
            AdvEntry entry = Locator.ConfigManager.GetAdvEntry(_advId);
            int count = entry.Count;
            int watchCount = Locator.DataManager.GetAdvWatchValue(_advId);
            // A Count of 0 means no limit. With Count 3 and watchCount 3 the watch is refused;
            // with watchCount 2 it is allowed.
            if (count != 0 && watchCount >= count)
            {
                Locator.NoticeManager.OnNotice("今日观看次数已达上限");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 观看完成奖励发放
        /// </summary> 
        private void OnAdvWatchFinish()
        {
            // The watch count rises only on reward, so the limit counts rewarded watches, not
            // shows.
            Locator.DataManager.AddAdvWatchValueOperation(_advId);
            Locator.DataManager.AddAchievementValueOperation((int)ACHIEVEMENT_TYPE.WatchAd, 1);
            AdvEntry entry = Locator.ConfigManager.GetAdvEntry(_advId);
            // Unknown types still record the watch and the WatchAd achievement but apply no
            // effect.
            switch (entry.Type)
            {
                case (int)ADV_EFFECT_TYPE.GetItem: // 领取奖励
                    Locator.DataManager.GainItemOperation(entry.RewardList, true);
                    break;
                case (int)ADV_EFFECT_TYPE.EndlessRevive: // 复活
                    Locator.BattleManager.ReviveEndlessBattle();
                    break;
                case (int)ADV_EFFECT_TYPE.EndlessChallengeCount: // 下一关
                    Locator.DataManager.AddDailyTaskValueOperation(TASK_TYPE.EndlessGame, 1);
                    Locator.BattleManager.StartEndlessBattle();
                    break;
                case (int)ADV_EFFECT_TYPE.EndlessRefresh: // 刷新词条
                    // The null-conditional skips the refresh when no endless battle agent exists.
                    Locator.BattleManager.EndlessBattleAgent?.RefreshRandomEntry();
                    break;
                case (int)ADV_EFFECT_TYPE.ShopRefresh: //商店刷新
                    Locator.DataManager.ShopItemListRefreshOperation();
                    // A shop refresh also counts toward the ShopRefresh achievement on top of
                    // WatchAd.
                    Locator.DataManager.AddAchievementValueOperation((int)ACHIEVEMENT_TYPE.ShopRefresh, 1);
                    break;
                case (int)ADV_EFFECT_TYPE.DoubleReward:
                    //无尽模式领取奖励翻倍
                    //_paramList里面存放这次通关的奖励
                    if (_paramList != null && _paramList.Count > 0)
                    {
                        // The cast throws InvalidCastException if element 0 is not a
                        // List<TypeItemValue>.
                        List<TypeItemValue> endlessGameRewardList = (List<TypeItemValue>)_paramList[0];
                        Locator.DataManager.GainItemOperation(endlessGameRewardList, true);
                            
                    }
                    break;
                case (int)ADV_EFFECT_TYPE.TripleSpeed:
                    Locator.DataManager.ActivateTripleSpeedOperation(entry.Value);
                    break;
                default:
                    break;
            }
        }
    }
}
