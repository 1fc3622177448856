/*
 * Drives the battlefield scene. Once its actor has loaded, it builds the core, one plot agent per
 * configured plot position and one tower agent per saved tower, and keeps the towers in a
 * dictionary keyed by guid. Game events arrive through an event group and are routed by type to
 * handlers that build, upgrade, remove, move and re-equip towers, create foundations, select plots
 * and reset everything at stage start and end. Battle code queries it for monster targets, random
 * living towers and tower lookups, and calls Update to tick every tower. Hide and Show switch
 * visibility and event listening together.
 */
using GameBase;
using GameScripts.DataModel;
using UniFramework.Event;
using System.Collections.Generic;
using System.Linq;
using GameScripts.Enum;
using GameScripts.GameActor;
using GameScripts.GameFunc;
using GameScripts.EventDefines;
using UniFramework.Utility;
using UnityEngine;

namespace GameScripts.GameAgent
{
    // 战场
    public class BattleFieldAgent : BaseAgent
    {
        /// <summary>
        /// Holds every listener this agent registers, so one RemoveAllListener call unsubscribes
        /// them all.
        /// </summary>
        protected readonly EventGroup _eventGroup = new EventGroup();
        protected Dictionary<int, PlotAgent> _plotAgentDic;
        /// <summary>
        /// Both dictionaries stay null until the actor-loaded callback runs, so handlers that use
        /// them assume loading has finished.
        /// </summary>
        protected Dictionary<string, TowerAgent> _towerAgentDic;

        // 核心
        protected CoreAgent _coreAgent;

        private SelectAgent _selectAgent;
        private TowerRangeAgent _towerRangeAgent;
        /// <summary>
        /// One-shot timer that hides the range circle after TowerRangeCloseTime seconds.
        /// </summary>
        private UniTimer _towerRangeTimer;
        private float TowerRangeCloseTime = 5;

        public Dictionary<string, TowerAgent> TowerAgentDic => _towerAgentDic;

        protected override BaseActor GetActor()
        {
            return new BattleFieldActor();
        }

        /// <summary>
        /// Runs from CreateActor. Listeners are added at once, while the child agents wait for the
        /// actor-loaded callback.
        /// </summary>
        protected override void Inited()
        {
            Actor.SetOnActorLoaded(OnBattleFieldActorLoaded);
            AddListeners();
        }

        #region 加载
        /// <summary>
        /// Every event type goes to the single OnHandleEventMessage. Show calls this again after
        /// Hide has removed them all.
        /// </summary>
        protected virtual void AddListeners()
        {
            // 监听事件
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.EmptyClickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.PlotClickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.BuildTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.BuildFoundationEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.StageStartEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.StageEndEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.UpgradeTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.RemoveTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.TransTowerEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.EquipTowerMapUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.EquipInfoUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.TowerTechUnlockEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.DeployEnterEvent>(OnHandleEventMessage);
        }
        private void RemoveAllListeners()
        {
            _eventGroup.RemoveAllListener();
        }

        /// <summary>
        /// The core is created first because plot clicks and stage resets use it. Towers take their
        /// positions from CodeConfig, not from the plot agents.
        /// </summary>
        protected virtual void OnBattleFieldActorLoaded()
        {
            LoadCoreAgent();
            LoadPlotAgent();
            LoadTowerAgent();
        }
        protected void LoadCoreAgent()
        {
            _coreAgent = new CoreAgent();
            _coreAgent.CreateActor();
            // The core is parented under the battlefield actor, while towers go under the game
            // manager's tower root.
            _coreAgent.Actor.Parent = Actor.Transform;
        }


        protected virtual void LoadPlotAgent()
        {
            _plotAgentDic = new Dictionary<int, PlotAgent>();
            // Each key of CodeConfig.PlotPositions becomes a plot index, and its value is block
            // coordinates converted to a world position.
            foreach (var kv in CodeConfig.PlotPositions)
            {
                PlotAgent agent = new PlotAgent();
                agent.CreateActor();
                _plotAgentDic[kv.Key] = agent;
                var pos = GameUtils.GetBlockPosition(kv.Value);
                agent.Actor.Parent = Actor.Transform;
                agent.Actor.Name = "plot_" + kv.Key;
                agent.Position = pos;
                agent.Index = kv.Key;
                // A plot whose saved state is anything other than EMPTY shows a foundation from
                // the start.
                if (Locator.DataManager.GetPlotState(kv.Key) != PLOT_STATE.EMPTY)
                {
                    agent.SetFoundation();
                }
            }
        }
        void LoadTowerAgent()
        {
            _towerAgentDic = new Dictionary<string, TowerAgent>();
            foreach (var tower in Locator.DataManager.GetTowerDataList())
            {
                TowerAgent towerAgent = TowerFactory.CreateTower(tower.TowerType, tower.Guid);
                towerAgent.CreateActor();
                towerAgent.Actor.Parent = Locator.GameManager.GetTowerRoot();
                towerAgent.Position = GameUtils.GetBlockPosition(CodeConfig.PlotPositions[tower.Plot]);
                towerAgent.InitDefenceSquare();
                // Saved towers start in the idle state, not the build state, so on load they
                // appear already built.
                towerAgent.StartStateMachineIdle();
                towerAgent.SetUIVisible(true);
                _towerAgentDic[tower.Guid] = towerAgent;
            }
        }
        #endregion

        #region 事件处理方法

        private void OnHandleEventMessage(IEventMessage message)
        {
            // Checks event types in turn with is and as. Each branch reads the event's fields and
            // calls one handler.
            if (message is GameScripts.EventDefines.GameEventDefine.PlotClickEvent)
            {
                var plotIndex = (message as GameScripts.EventDefines.GameEventDefine.PlotClickEvent).PlotIndex;
                OnPlotClick(plotIndex);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.EmptyClickEvent)
            {
                OnEmptyClick();
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.BuildTowerEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.BuildTowerEvent;
                OnBuildTower(ev.TowerGuid);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.DestroyTowerEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.DestroyTowerEvent;
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.BuildFoundationEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.BuildFoundationEvent;
                OnBuildFoundation(ev.PlotIndex);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.StageEndEvent)
            {
                // Stage end and stage start both reset the core and all towers, and the flag tells
                // them which of the two happened.
                ResetBattleField(false);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.StageStartEvent)
            {
                ResetBattleField(true);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.UpgradeTowerEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.UpgradeTowerEvent;
                OnUpgradeTower(ev.TowerGuid);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.RemoveTowerEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.RemoveTowerEvent;
                OnRemoveTower(ev.TowerGuid);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.TransTowerEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.TransTowerEvent;

                // A move is done as a remove followed by a build under the same guid. OnBuildTower
                // reads the plot from saved tower data, so that data must already hold the new
                // plot.
                OnRemoveTower(ev.TowerGuid);
                OnBuildTower(ev.TowerGuid);

                ClearSelect();
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.EquipTowerMapUpdateEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.EquipTowerMapUpdateEvent;
                OnEquipTower(ev.TowerType);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.TowerTechUnlockEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.TowerTechUnlockEvent;
                OnTowerTechUpgrade(ev.TowerType);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.EquipInfoUpdateEvent)
            {
                var ev = message as GameScripts.EventDefines.GameEventDefine.EquipInfoUpdateEvent;
                // An equipment change is mapped to its tower type and handled like an equip of
                // that type.
                int type = Locator.DataManager.GetTowerTypeByEquipGuid(ev.EquipGuid);
                OnEquipTower(type);
            }
            else if (message is GameScripts.EventDefines.GameEventDefine.DeployEnterEvent)
            {
                // The core build animation plays only on the first deploy entry, and setting the
                // flag to 1 makes later entries skip it.
                if (Locator.DataManager.GetCommonValue((int)COMMON_VALUE_TYPE.CoreBuildAnimation) == 0)
                {
                    _coreAgent.PlayCoreBuildAni();
                    Locator.DataManager.SetCommonValueOperation((int)COMMON_VALUE_TYPE.CoreBuildAnimation, 1);
                }
            }
        }

        private void OnPlotClick(int plotIndex)
        {
            // Plot clicks are ignored until the core is built. The plot's own click handler runs
            // only outside battle, but selection and the range display work in both cases.
            if (!_coreAgent.IsCoreBuild) return;
            if (!Locator.BattleManager.IsInBattle)
            {
                _plotAgentDic[plotIndex].ClickInvoke();
            }
            SetSelect(plotIndex);
            SetTowerRange(plotIndex);
        }

        private void OnEmptyClick()
        {
            ClearSelect();
        }

        /// <summary>
        /// Disposes the selection marker and the range circle, setting each to null so both can be
        /// created again.
        /// </summary>
        private void ClearSelect()
        {
            if (_selectAgent != null)
            {
                _selectAgent.Dispose();
                _selectAgent = null;
            }

            ClearTowerRange();
        }

        private void ClearTowerRange()
        {
            if (_towerRangeAgent != null)
            {
                _towerRangeAgent.Dispose();
                _towerRangeAgent = null;
            }
        }

        /// <summary>
        /// The selection marker is created once, on first use, and afterwards only moves to the
        /// clicked plot.
        /// </summary>
        private void SetSelect(int plotIndex)
        {
            PlotAgent plotAgent = _plotAgentDic[plotIndex];
            if (_selectAgent == null)
            {
                _selectAgent = new SelectAgent();
                _selectAgent.CreateActor();
            }

            _selectAgent.Position = plotAgent.Position;
        }

        /// <summary>
        /// Cancels any pending hide timer before creating a new one, so each click restarts the
        /// 5-second countdown and an older timer cannot hide the circle early.
        /// </summary>
        private void ScheduleTowerRange()
        {
            if (_towerRangeTimer != null)
            {
                Locator.TimerManager.RemoveTimer(_towerRangeTimer);
                _towerRangeTimer = null;
            }

            _towerRangeTimer = Locator.TimerManager.CreateOnceTimer(TowerRangeCloseTime, ClearTowerRange);
        }

        private void SetTowerRange(int plotIndex)
        {
            // Only a plot that holds a tower shows a range circle; clicking any other plot hides
            // it.
            if (Locator.DataManager.GetPlotState(plotIndex) == PLOT_STATE.TOWER)
            {
                if (_towerRangeAgent == null)
                {
                    _towerRangeAgent = new TowerRangeAgent();
                    _towerRangeAgent.CreateActor();
                }

                float range = Locator.DataManager.GetTowerDataByPlot(plotIndex).AttackRange;
                PlotAgent plotAgent = _plotAgentDic[plotIndex];
                _towerRangeAgent.Position = plotAgent.Position;
                // The scale on every axis is twice the attack range, so range 3 gives (6, 6, 6).
                _towerRangeAgent.Scale = range * Vector3.one * 2;
                
                ScheduleTowerRange();
            }
            else
            {
                ClearTowerRange();
            }

        }

        /// <summary>
        /// The build robot is spawned first because its travel time sets how long the tower stays
        /// in the build state. The new agent replaces any entry stored under the same guid.
        /// </summary>
        protected void OnBuildTower(string towerGuid)
        {
            TowerData towerData = Locator.DataManager.GetTowerData(towerGuid);
            int plotIndex = towerData.Plot;
            float buildTime = CreateBuildRobot(towerData.Plot);

            TowerAgent towerAgent = TowerFactory.CreateTower(towerData.TowerType, towerGuid);
            towerAgent.CreateActor();
            towerAgent.Actor.Parent = Locator.GameManager.GetTowerRoot();
            towerAgent.Position = GameUtils.GetBlockPosition(CodeConfig.PlotPositions[plotIndex]);
            towerAgent.InitDefenceSquare();
            towerAgent.StartStateMachineBuild(buildTime);
            towerAgent.SetUIVisible(true);
            _towerAgentDic[towerData.Guid] = towerAgent;
        }

        private void OnEquipTower(int towerType)
        {
            // Equipment is applied by tower type, so every tower of that type re-equips.
            foreach (var kv in _towerAgentDic)
            {
                if ((int)kv.Value.TowerType == towerType)
                {
                    kv.Value.Equip();
                }
            }
        }

        private void OnTowerTechUpgrade(int towerType)
        {
            foreach (var kv in _towerAgentDic)
            {
                if ((int)kv.Value.TowerType == towerType)
                {
                    kv.Value.OnTowerTechUpgrade();
                }
            }
        }

        private void OnUpgradeTower(string towerGuid)
        {
            TowerAgent towerAgent = _towerAgentDic[towerGuid];
            if (towerAgent == null) return;
            towerAgent.Upgrade();
            // The end event is sent only after Upgrade returns.
            EventDefines.GameEventDefine.UpgradeTowerEndEvent.SendEventMessage(towerGuid);
        }

        protected void OnRemoveTower(string towerGuid)
        {
            TowerAgent towerAgent = _towerAgentDic[towerGuid];
            if (towerAgent == null) return;
            // The entry is removed before disposal, so the dictionary never holds a disposed
            // agent.
            _towerAgentDic.Remove(towerGuid);
            towerAgent.Dispose();
        }

        private void OnBuildFoundation(int plotIndex)
        {
            var plotAgent = _plotAgentDic[plotIndex];
            plotAgent.CreateFoundation();
        }

        #endregion

        /// <summary>
        /// 怪物攻击目标
        /// </summary>
        /// <param name="position">怪物位置</param>
        /// <param name="attackRange">怪物攻击范围</param>
        /// <returns>优先返回攻击范围内的核心，其次返回攻击范围内的塔</returns>
        public BuildAgent GetMonsterTargetAgent(Vector3 position, float attackRange)
        {
            if (_coreAgent.GetIsCloseDefendSquare(position, attackRange))
            {
                return _coreAgent;
            }

            // Towers are checked in dictionary order, and the first one in reach is returned, not
            // the nearest.
            foreach (TowerAgent tower in TowerAgentDic.Values)
            {
                if (tower.GetIsCloseDefendSquare(position, attackRange))
                {
                    return tower;
                }
            }

            return null;
        }

        public void Update(float deltaTime)
        {
            // Update may run before the actor loads, and this check skips it until the towers
            // exist.
            if (_towerAgentDic == null) return;

            foreach (var kv in _towerAgentDic)
            {
                kv.Value.Update(deltaTime);
            }
        }

        /// <summary>
        /// 战斗状态转换
        /// </summary>
        protected virtual void ResetBattleField(bool isStart)
        {
            // Resets the core and every tower with the same flag, so the whole field switches
            // state together.
            _coreAgent.Reset(isStart);
            foreach (var kv in _towerAgentDic)
            {
                kv.Value.Reset(isStart);
            }
        }

        public override void OnUnload()
        {
            _eventGroup.RemoveAllListener();
            ClearSelect();
        }

        public float GetCoreHpPercent()
        {
            // Returns 0 before the core exists.
            if (_coreAgent == null) return 0;

            return _coreAgent.HpPercent;
        }

        public TowerAgent GetTowerAgent(string towerGuid)
        {
            // Returns null for an unknown guid instead of throwing.
            if (!_towerAgentDic.ContainsKey(towerGuid)) return null;

            return _towerAgentDic[towerGuid];
        }
        /// <summary>
        /// 创建施工工人
        /// </summary>
        /// <param name="plotIndex">地块id</param>
        /// <returns></returns>
        protected float CreateBuildRobot(int plotIndex)
        {
            var buildRobotAgent = new BuildRobotAgent();
            buildRobotAgent.CreateActor();
            buildRobotAgent.Actor.Parent = Actor.Transform;
            buildRobotAgent.Position = Vector3.zero;
            PlotAgent plotAgent = _plotAgentDic[plotIndex];
            buildRobotAgent.SetTargetPos(plotAgent.Position);
            // The robot starts at the world origin and walks to the plot. The build time is that
            // distance divided by the robot's speed, plus the fixed rotate time: a plot 10 units
            // away with speed 5 and rotate time 0.5 gives 2.5 seconds.
            return Vector3.Distance(plotAgent.Position, Vector3.zero) / CodeConfig.BuildRobotMoveSpeed + CodeConfig.BuildRobotRotateTime;
        }

        public Vector3 GetAnyOneFoundationPlotPosition()
        {
            // Returns the position of the first plot in FOUNDATION state in dictionary order, or
            // Vector3.zero when there is none.
            foreach (var plotAgent in _plotAgentDic.Values)
            {
                if (Locator.DataManager.GetPlotState(plotAgent.Index) == PLOT_STATE.FOUNDATION)
                {
                    return plotAgent.Position;
                }
            }
            return Vector3.zero;
        }

        public List<TowerAgent> GetRandomTowerAgent(int count)
        {
            System.Random rand = CommonFunc.SharedRandom;
            List<TowerAgent> towerAgentList = new List<TowerAgent>();
            // Only living towers can be picked.
            List<TowerAgent> towerAgentValueList = _towerAgentDic.Values.Where(t => !t.IsDead).ToList();

            // 如果count大于等于实际塔的数量，直接返回所有塔
            if (count >= towerAgentValueList.Count)
            {
                // When count is at least the number of living towers, all of them come back in a
                // new list. A count of zero or less skips the sampling loop and returns an empty
                // list.
                return new List<TowerAgent>(towerAgentValueList);
            }

            // 随机选择count个不重复的kv
            List<string> keys = towerAgentValueList.Select(t => t.TowerGuid).ToList();
            HashSet<string> selectedKeys = new HashSet<string>();

            while (selectedKeys.Count < count)
            {
                // Rejection sampling: it draws random indices and skips repeats until count
                // distinct towers are chosen, for example 2 out of 5. The loop ends because count
                // is below the number of candidates here.
                string randomKey = keys[rand.Next(keys.Count)];
                if (!selectedKeys.Contains(randomKey))
                {
                    selectedKeys.Add(randomKey);
                    towerAgentList.Add(_towerAgentDic[randomKey]);
                }
            }

            return towerAgentList;
        }

        /// <summary>
        /// Hides only the towers' UI; the towers themselves keep running.
        /// </summary>
        private void HideBattleUI()
        {
            foreach (var kv in _towerAgentDic)
            {
                kv.Value.SetUIVisible(false);
            }
        }

        private void ShowBattleUI()
        {
            foreach (var kv in _towerAgentDic)
            {
                kv.Value.SetUIVisible(true);
            }
        }

        public void Hide()
        {
            // Hiding scales the field to zero instead of deactivating it, and drops all listeners,
            // so a hidden field ignores events until Show adds them back.
            Scale = Vector3.zero;
            ClearSelect();
            RemoveAllListeners();
            HideBattleUI();
        }

        public void Show()
        {
            // Restores unit scale, re-registers the listeners and shows the tower UI, undoing each
            // step of Hide.
            Scale = Vector3.one;
            AddListeners();
            ShowBattleUI();
        }
    }
}
