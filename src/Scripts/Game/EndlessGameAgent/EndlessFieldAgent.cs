/*
 * Runs the endless battlefield: it creates the plots and core, rebuilds saved towers when a stage
 * starts from a save, and clears them when the stage ends or restarts. Events from the battle
 * agent and the data manager are routed here: plot clicks open the tower info or build window,
 * builds spend a charge from the battle agent before the data manager records them, and upgrade,
 * effect, attribute and core-recovery events are applied to the existing tower agents. The first
 * Tower entry chosen while no tower stands builds that tower on one of four fixed plots.
 */
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Event;
using GameScripts.GameAgent;
using GameScripts.DataModel;
using GameScripts.GameFunc;
using static GameScripts.EventDefines.GameEventDefine;
using static GameScripts.EventDefines.EndlessEventDefine;
using GameScripts.GameData;
using cfg;

namespace GameScripts.EndlessGameAgent
{
    public class EndlessFieldAgent : BattleFieldAgent
    {
        protected override void OnBattleFieldActorLoaded()
        {
            // Towers are not created here; the dictionary starts empty and is filled by
            // ResetBattleField from a save or by build events.
            LoadCoreAgent();
            LoadPlotAgent();
            _towerAgentDic = new Dictionary<string, TowerAgent>();
        }

        /// <summary>
        /// Rebuilds each saved tower with its saved guid on its plot's position, and restores HP
        /// from permyriad when the save has a value for that guid.
        /// </summary>
        private void LoadSaveTowerAgent()
        {
            _towerAgentDic = new Dictionary<string, TowerAgent>();
            EndlessSaveData endlessData = GameBase.Locator.DataManager.EndlessSaveData;
            foreach (var v in endlessData.TowerSaveDataDic.Values)
            {
                TowerAgent tower = TowerFactory.CreateTower((Enum.TOWER_TYPE)v.Type, v.Guid);
                tower.CreateActor();
                tower.Actor.Parent = GameBase.Locator.GameManager.GetTowerRoot();
                tower.Position = GameUtils.GetBlockPosition((Vector2)CodeConfig.PlotPositions[v.PlotId]);
                tower.InitDefenceSquare();
                tower.StartStateMachineIdle();
                tower.SetUIVisible(true);
                if (endlessData.TowerHpDic.ContainsKey(v.Guid))
                {
                    tower.SetHpPercent(GameUtils.GetPermyriad(endlessData.TowerHpDic[v.Guid]));
                }
                _towerAgentDic[v.Guid] = tower;
            }
        }

        protected override void LoadPlotAgent()
        {
            // One plot agent is made per configured plot position, keyed and indexed by the same
            // plot id that towers and clicks use.
            _plotAgentDic = new Dictionary<int, PlotAgent>();
            foreach (var kvp in CodeConfig.PlotPositions)
            {
                PlotAgent plotAgent = new();
                plotAgent.CreateActor();
                _plotAgentDic[kvp.Key] = plotAgent;
                Vector3 position = GameUtils.GetBlockPosition((Vector2)kvp.Value);
                plotAgent.Actor.Parent = Actor.Transform;
                plotAgent.Actor.Name = "plot_" + kvp.Key.ToString();
                plotAgent.Position = position;
                plotAgent.Index = kvp.Key;
                plotAgent.SetFoundation();
            }
        }

        /// <summary>
        /// The charge is spent first, and the data manager is only asked to record the build if a
        /// charge was available; otherwise nothing happens.
        /// </summary>
        public void BuildTower(int plotIndex, int towerType)
        {
            if (GameBase.Locator.BattleManager.EndlessBattleAgent.CheckTowerBuildCountSub(towerType))
            {
                GameBase.Locator.DataManager.EndlessBuildTowerOperation(plotIndex, towerType);
            }
        }

        /// <summary>
        /// Every tower is disposed and cleared both at start and at end; only a start with endless
        /// save data restores towers and core HP from the save.
        /// </summary>
        protected override void ResetBattleField(bool isStart)
        {
            _coreAgent.Reset(isStart);
            foreach (TowerAgent tower in _towerAgentDic.Values)
            {
                tower.Dispose();
            }
            _towerAgentDic.Clear();
            if (isStart && GameBase.Locator.DataManager.GetIsEndlessDataSave())
            {
                LoadSaveTowerAgent();
                EndlessSaveData endlessData = GameBase.Locator.DataManager.EndlessSaveData;
                _coreAgent.SetHpPercent(GameUtils.GetPermyriad(endlessData.CoreHp));
            }
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<PlotClickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessStageStartEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessStageEndEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessEntrySelectEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessBuildTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessRemoveTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessTowerUpgradeEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessTowerEffectUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessTowerAttributeUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessCoreHpRecoverEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// 接收事件
        /// </summary>
        /// <param name="message">消息</param>
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is PlotClickEvent)
            {
                int plotIndex = (message as PlotClickEvent).PlotIndex;
                OnPlotClick(plotIndex);
            }
            else if (message is EndlessStageStartEvent)
            {
                ResetBattleField(true);
            }
            else if (message is EndlessStageEndEvent)
            {
                ResetBattleField(false);
            }
            else if (message is EndlessEntrySelectEvent)
            {
                EndlessEntrySelectEvent evt = message as EndlessEntrySelectEvent;
                OnEntrySelectEvent(evt.EntryId);
            }
            else if (message is EndlessBuildTowerEvent)
            {
                EndlessBuildTowerEvent evt = message as EndlessBuildTowerEvent;
                OnBuildTower(evt.TowerGuid);
            }
            else if (message is EndlessRemoveTowerEvent)
            {
                EndlessRemoveTowerEvent evt = message as EndlessRemoveTowerEvent;
                OnRemoveTower(evt.TowerGuid);
            }
            else if (message is EndlessTowerUpgradeEvent)
            {
                EndlessTowerUpgradeEvent evt = message as EndlessTowerUpgradeEvent;
                OnTowerUpgrade(evt.TowerType);
            }
            else if (message is EndlessTowerEffectUpdateEvent)
            {
                EndlessTowerEffectUpdateEvent evt = message as EndlessTowerEffectUpdateEvent;
                OnTowerEffectUpdate(evt.TowerType);
            }
            else if (message is EndlessTowerAttributeUpdateEvent)
            {
                // Attribute updates reuse the effect refresh, so both kinds of change are applied
                // through ResetEndlessEffect.
                EndlessTowerAttributeUpdateEvent evt = message as EndlessTowerAttributeUpdateEvent;
                OnTowerEffectUpdate(evt.TowerType);
            }
            else if (message is EndlessCoreHpRecoverEvent)
            {
                EndlessCoreHpRecoverEvent evt = message as EndlessCoreHpRecoverEvent;
                OnCoreHpRecover(evt.HpPercent);
            }
        }

        /// <summary>
        /// Upgrades every existing tower whose stored type matches, so already built towers follow
        /// a TowerLevelUp entry.
        /// </summary>
        private void OnTowerUpgrade(int towerType)
        {
            foreach (string towerGuid in _towerAgentDic.Keys)
            {
                if ((int)(GameBase.Locator.DataManager.GetTowerData(towerGuid).TowerType) == towerType)
                {
                    _towerAgentDic[towerGuid].Upgrade();
                }
            }
        }

        private void OnTowerEffectUpdate(int towerType)
        {
            foreach (string towerGuid in _towerAgentDic.Keys)
            {
                TowerData tower = GameBase.Locator.DataManager.GetTowerData(towerGuid);
                // Tower type 0 refreshes every tower, matching the global attributes stored under
                // key 0 in the battle agent.
                if (towerType == 0 || (int)(tower.TowerType) == towerType)
                {
                    _towerAgentDic[towerGuid].ResetEndlessEffect();
                }
            }
        }

        /// <summary>
        /// A plot with a tower opens that tower's info window and stops; an empty plot opens the
        /// build window only if some tower type has charges left, and a missing battle agent opens
        /// nothing.
        /// </summary>
        private void OnPlotClick(int plotIndex)
        {
            // 点击底座，上方有塔
            foreach (string towerGuid in _towerAgentDic.Keys)
            {
                if (GameBase.Locator.DataManager.GetTowerData(towerGuid).Plot == plotIndex)
                {
                    GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.ENDLESS_TOWER_INFO, new() { towerGuid });
                    return;
                }
            }
            // 点击底座
            if (GameBase.Locator.BattleManager.EndlessBattleAgent?.GetEnableBuildTowerIdList().Count > 0)
            {
                GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.ENDLESS_TOWER_BUILD, new() { plotIndex });
            }
        }

        private int FirstRandomPlotIndex()
        {
            List<int> idList = new() { 12, 13, 16, 17 };
            // Random.Range with ints excludes the upper bound, so the index is 0 to 3 and picks
            // one of the four listed plots.
            int idIndex = Random.Range(0, 4);
            return idList[idIndex];
        }

        private void OnEntrySelectEvent(int entryId)
        {
            EndlessEntry entry = GameBase.Locator.ConfigManager.GetEndlessEntry(entryId);
            // Only while no tower stands does a Tower entry place one automatically; later Tower
            // entries just add build charges.
            if (_towerAgentDic.Count == 0 && entry.EffectType == (int)Enum.ENDLESS_ENTRY_TYPE.Tower)
            {
                BuildTower(FirstRandomPlotIndex(), entry.EffectValue);
            }
        }

        private void OnCoreHpRecover(float hpPercent)
        {
            _coreAgent.OnEndlessHpRecover(hpPercent);
        }
    }
}
