/*
 * Owns the current battle agent and drives its lifecycle for both stage battles and endless mode.
 * A Start method creates the agent and sends a start event. Update ticks the agent each frame and
 * drops it once it reports IsClear. EndBattle routes to the endless or stage ending, each of which
 * collects rewards, opens the result window, grants items, clears the agent and sends an end
 * event. IsInBattle is simply whether an agent is held.
 */
using System;
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.EndlessGameAgent;
using GameScripts.EventDefines;
using GameScripts.GameAgent;
using GameScripts.GameBattle;
using GameScripts.UI;
using UI;
using UnityEngine;

namespace GameScripts
{
    public class BattleManager
    {
        /// <summary>
        /// A shared world-space point, fixed at the origin here.
        /// </summary>
        public static Vector3 MonsterTarget = new Vector3(0f, 0f, 0);
        
        
        private int _curStageId;
        /// <summary>
        /// Null when no battle runs; the As-casting properties below return null when the agent is
        /// of the other kind.
        /// </summary>
        private BattleAgentBase _battleAgent;

        //关卡统计数据，关卡刚开始是空的，关卡结束后提供统计信息
        private BattleStatistics _lastBattleStatistics;

        private int _endlessLastWaveIndex;
        /// <summary>
        /// Advert id played when the player accepts the endless revive offer.
        /// </summary>
        private const int ADV_ID = 7;

        public int EndlessLastWaveIndex => _endlessLastWaveIndex;

        public BattleAgentBase BattleAgent => _battleAgent;
        public BattleAgent BattleAgentStage => _battleAgent as BattleAgent;
        public EndlessBattleAgent EndlessBattleAgent => _battleAgent as EndlessBattleAgent;
        public bool IsInBattle => _battleAgent != null;
        
        public int CurStageId => _curStageId;
        
        public BattleStatistics LastBattleStatistics => _lastBattleStatistics;

        public void StartEndlessBattle()
        {
            _battleAgent = new EndlessBattleAgent();
            EndlessEventDefine.EndlessStageStartEvent.SendEventMessage();
        }
        
        /// <summary>
        /// Stores revive data first, then starts a fresh endless agent and sends the same start
        /// event as StartEndlessBattle.
        /// </summary>
        public void ReviveEndlessBattle()
        {
            Locator.DataManager.SetEndlessGameReviveData();
            _battleAgent = new EndlessBattleAgent();
            EndlessEventDefine.EndlessStageStartEvent.SendEventMessage();
        }

        public void StartBattle(int stageId)
        {
            // The stage id is stored before the agent is built, so CurStageId holds the new stage
            // when it is passed to the constructor.
            _curStageId = stageId;

            _battleAgent = new BattleAgent(CurStageId);
            
            Locator.GameManager.SetBattleTimeScale();

            GameEventDefine.StageStartEvent.SendEventMessage();
        }

        public void EndEndlessBattle(bool isRevive = false)
        {
            // The wave index and rewards are read before the agent is cleared further down.
            _endlessLastWaveIndex = EndlessBattleAgent.LastWaveIndex;
            
            List<TypeItemValue> rewardList = _battleAgent.GetStageRewards();

            // The advert prompt is only offered when revive is requested and the saved revive wave
            // index is non-zero. Declining shows results and grants rewards, while accepting only
            // plays the advert.
            if (isRevive && GameFunc.EndlessFunc.ReviveData.WaveIndex != 0)
            {
                Locator.UIManager.OpenWindow(WINDOWSIGN.AD_CONFIRM, new List<object>() { $"是否观看广告复活（提供一个额外的战力选项））？", new Action(OnPlayAdvEndlessResurrection), new Action(() => { ShowResultAndGainEndlessReward(rewardList);}) });
            }
            else
            {
                ShowResultAndGainEndlessReward(rewardList);
            }
            
            // Everything from here runs at once, without waiting for the player's answer in the
            // prompt above.
            Locator.DataManager.SetAchievementValueOperation((int)GameScripts.Enum.ACHIEVEMENT_TYPE.EndlessPass, EndlessBattleAgent.LastWaveIndex);

            _battleAgent.Clear();
            Locator.DataManager.ClearEndlessSaveData();
            EndlessEventDefine.EndlessStageEndEvent.SendEventMessage();
        }

        private void OnPlayAdvEndlessResurrection()
        {
            Locator.AdvManager.PlayAdv(ADV_ID);
        }

        private void ShowResultAndGainEndlessReward(List<TypeItemValue> rewardList)
        {
            Locator.UIManager.OpenWindow(WINDOWSIGN.BATTLE_RESULT, new List<object>() { true, rewardList, true });
            Locator.DataManager.GainItemOperation(rewardList);
        }

        private void EndStageBattle(bool isWin)
        {
            // Assumes the current agent is a stage BattleAgent; the cast yields null otherwise.
            BattleAgent stageBattleAgent = _battleAgent as BattleAgent;
            
            List<TypeItemValue> rewardList = stageBattleAgent.GetStageRewards();

            _lastBattleStatistics = stageBattleAgent.BattleStatistics;

            // Only a win stores progress, taken from the battlefield core's remaining HP
            // percentage; rewards are granted on wins and losses alike.
            if (isWin)
            {
                //更新关卡进度
                float progress = Locator.GameManager.BattleField.GetCoreHpPercent();
                Locator.DataManager.SetStageStateOperation(progress);
            }
            
            Locator.UIManager.OpenWindow(WINDOWSIGN.BATTLE_RESULT, new List<object>() { isWin, rewardList });
            
            Locator.DataManager.GainItemOperation(rewardList);

            stageBattleAgent.KillStatistics();
            stageBattleAgent.Clear();

            GameEventDefine.StageEndEvent.SendEventMessage(isWin);
        }

        /// <summary>
        /// Time scale is reset before either ending runs. Note the revive default is true here but
        /// false on EndEndlessBattle.
        /// </summary>
        public void EndBattle(bool isWin, bool isRevive = true)
        {
            Locator.GameManager.SetNormalTimeScale();
            if (Locator.GameManager.IsEndlessMode)
            {
                EndEndlessBattle(isRevive);
                return;
            }
            
            EndStageBattle(isWin);
        }

        public void Update(float deltaTime)
        {
            _battleAgent?.Update(deltaTime);
            // The agent is kept until it reports IsClear, then dropped, so IsInBattle turns false
            // on the next tick after clearing.
            if (_battleAgent?.IsClear == true)
            {
                _battleAgent = null;
            }
        }
    }
}
