/*
 * Holds the per-frame battle simulation shared by all stages. It owns the lists of wave, monster,
 * bullet, laser, blast and effect agents. Update waits out a three-second start countdown. After
 * that it fires a one-second Tick, which advances the clock and calls the virtual ExecuteWave. It
 * then updates each agent list in a fixed order, spawns queued summons and drops finished waves.
 * Removals are two-step: Remove* methods only queue an agent, and the ClearToDispose* methods drop
 * and dispose queued agents after every update loop for the frame has run. Clear is deferred in
 * the same way and is done at the end of a later Update. The per-wave monster counters tie monster
 * removal to OnWaveFinish.
 */
using cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using GameScripts.GameFunc;
using GameScripts.GameActor;
using UnityEngine;
using GameScripts.Enum;
using UniFramework.Event;


namespace GameScripts.GameAgent
{
    /// <summary>
    /// 关卡战斗逻辑基类
    /// </summary>
    public class BattleAgentBase : IDisposable
    {
        /// <summary>
        /// The next wave slot to start; derived classes advance it in ExecuteWave.
        /// </summary>
        protected int _waveIndex;
        /// <summary>
        /// Whole seconds elapsed, raised once per Tick.
        /// </summary>
        protected int _battleTime;
        protected int _battleTotalTime;
        /// <summary>
        /// Seconds until the next ExecuteWave. It starts at 0, so the first Tick starts a wave at
        /// once.
        /// </summary>
        protected int _nextWaveTime;
        /// <summary>
        /// Set by Clear and checked at the end of Update.
        /// </summary>
        protected bool _isToBeClear;

        //波次AgentList
        protected List<WaveAgentBase> _waveAgentList;

        //怪物AgentList
        protected List<MonsterAgent> _monsterAgentList;

        /// <summary>
        /// Its listeners are removed only in Dispose.
        /// </summary>
        protected readonly EventGroup _eventGroup = new EventGroup();

        //子弹AgentList
        protected List<BulletAgent> _bulletAgentList;

        //特效AgentList
        protected List<EffectAgent> _effectAgentList;

        //激光
        protected List<LaserAgent> _laserAgentList;
        protected List<BlastAgent> _blastAgentList;

        //延迟销毁
        protected List<BulletAgent> _toDisposeBulletList;

        //延迟销毁(特效）
        protected List<EffectAgent> _toDisposeEffectList;

        //延迟销毁（怪物）
        protected List<MonsterAgent> _toDisposeMonsterList;

        //延迟销毁（激光）
        protected List<LaserAgent> _toDisposeLaserList;
        protected List<BlastAgent> _toDisposeBlastList;
        /// <summary>
        /// Filled by derived classes and appended, unmerged, in GetStageRewards.
        /// </summary>
        protected List<TypeItemValue> _dropItemList;
        /// <summary>
        /// 波次的怪计数器
        /// </summary>
        protected Dictionary<int, int> _waveMonsterCounter;
        /// <summary>
        /// 召唤数据列表 key 为怪物guid
        /// 召唤
        /// </summary>
        protected Dictionary<string, List<(int waveIndex, int monsterId, int count)>> _summonDataListDic;
        /// <summary>
        /// 1s发送一个同动作
        /// </summary>
        protected float _tickTime;
        /// <summary>
        /// Read from the battlefield on each access, so it always shows the current towers.
        /// </summary>
        protected Dictionary<string, TowerAgent> TowerAgentDic => GameBase.Locator.GameManager.BattleField.TowerAgentDic;
        /// <summary>
        /// 是否清理
        /// </summary>
        public bool IsClear => _isToBeClear;
        //刷怪前摇

        protected float _startCountDownTime=3f;
        /// <summary>
        /// Every list and queue is created empty; derived constructors can use them right away.
        /// </summary>
        public BattleAgentBase()
        {
            _waveAgentList = new List<WaveAgentBase>();
            _monsterAgentList = new List<MonsterAgent>();
            _bulletAgentList = new List<BulletAgent>();
            _laserAgentList = new List<LaserAgent>();
            _effectAgentList = new List<EffectAgent>();
            _blastAgentList = new List<BlastAgent>();
            _toDisposeBulletList = new List<BulletAgent>();
            _toDisposeEffectList = new List<EffectAgent>();
            _toDisposeMonsterList = new List<MonsterAgent>();
            _toDisposeLaserList = new List<LaserAgent>();
            _toDisposeBlastList = new List<BlastAgent>();
            _dropItemList = new List<TypeItemValue>();
            _waveMonsterCounter = new Dictionary<int, int>();
            _summonDataListDic = new Dictionary<string, List<(int waveIndex, int monsterId, int count)>>();
        }
        
        
        /// <summary>
        /// 更新，每帧更新
        /// </summary>
        /// <param name="deltaTime"></param>
        public void Update(float deltaTime)
        {
            // The countdown absorbs whole frames. For example, frames of 0.5s end it after six
            // frames, and the frame that takes it to 0 or below still returns early.
            if(_startCountDownTime>0)
            {
                _startCountDownTime-=deltaTime;
                return;
            }
            _tickTime += deltaTime;
            // At most one Tick per frame. Resetting to 0 instead of subtracting 1 drops the
            // leftover: 0.98 + 0.05 gives 1.03, and the 0.03 is lost.
            if (_tickTime >= 1)
            {
                _tickTime = 0;
                Tick();
            }
            _waveAgentList.ForEach(agent => { agent.Update(deltaTime); });
            _monsterAgentList.ForEach(monsterAgent => { monsterAgent.Update(deltaTime); });
            // Runs after the monster updates, so summon requests queued while monsters update are
            // spawned in the same frame.
            ExecSummonMonster();
            _bulletAgentList.ForEach(bulletAgent => { bulletAgent.Update(deltaTime); });
            //激光
            _laserAgentList.ForEach(laserAgent => { laserAgent.Update(deltaTime); });
            _blastAgentList.ForEach(blastAgent => { blastAgent.Update(deltaTime); });
            //特效
            _effectAgentList.ForEach(effectAgent => { effectAgent.Update(deltaTime); });
            //清理
            (from waveAgent in _waveAgentList where waveAgent.IsOver select waveAgent).ToList().ForEach(
                overWaveAgent => { _waveAgentList.Remove(overWaveAgent); });
            // Queued removals are applied only after every update loop, so no list changes while
            // its ForEach runs.
            ClearToDisposeBullet();
            ClearToDisposeMonster();
            ClearToDisposeEffect();
            ClearToDisposeBlast();
            ClearToDisposeLaser();

            // Runs last, after the queues are flushed, so nothing queued this frame is touched
            // after InnerClear disposes the lists.
            if( _isToBeClear)
            {
                InnerClear();
            }
        }

        /// <summary>
        /// 1s更新
        /// </summary>
        protected virtual void Tick()
        {
            _battleTime++;
            _nextWaveTime--;
            if (_nextWaveTime <= 0)
            {
                ExecuteWave();
            }
        }

        //派生类关卡波次逻辑
        protected virtual void ExecuteWave()
        {
        }

        public virtual int GetWaveLevel(int waveIndex)
        {
            return 1;
        }

        #region 怪物

        /// <summary>
        /// Builds count monsters of one type. Passing Vector3.zero as bornPos means a random spawn
        /// point, so a monster cannot be placed exactly at the origin this way.
        /// </summary>
        public void CreateMonster(int waveIndex, int monsterId, int count, Vector3 bornPos, bool isSummon = false)
        {
            for (int i = 0; i < count; i++)
            {
                // Level comes from GetWaveLevel, which returns 1 here and reads the wave config in
                // derived classes.
                MonsterAgent monsterAgent = new MonsterAgent(monsterId, GetWaveLevel(waveIndex), waveIndex);
                monsterAgent.CreateActor();
                if (bornPos == Vector3.zero)
                {
                    monsterAgent.Position = GameUtils.GenerateRandomMonsterPosition();
                }
                else
                {
                    monsterAgent.Position = bornPos;
                }

                monsterAgent.StartStateMachine();

                //召唤怪，播放英雄怪特效
                if (isSummon)
                {
                    EffectActor effect = new EffectActor("boss_jn_4001_0_pre");
                    effect.Parent = monsterAgent.Actor.Transform;
                }

                // Each spawned monster adds one to its wave's counter, which RemoveMonster later
                // takes down again.
                WaveCounterAdd(waveIndex);
                _monsterAgentList.Add(monsterAgent);
            }
        }


        /// <summary>
        /// Only queues the request under the summoner's guid. Several calls for one summoner in the
        /// same frame add up and are placed together on one ring.
        /// </summary>
        public void SummonMonster(string monsterGuid, int waveIndex, int monsterId, int count)
        {
            if (!_summonDataListDic.ContainsKey(monsterGuid))
            {
                _summonDataListDic[monsterGuid] = new List<(int waveIndex, int monsterId, int count)>();
            }

            _summonDataListDic[monsterGuid].Add((waveIndex, monsterId, count));
        }

        /// <summary>
        /// 召唤怪物，的出生点
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        protected List<Vector3> GetCirclePoints(int count)
        {
            List<Vector3> vectors = new List<Vector3>();
            var radius = 1.5f;
            var step = 360 / count;
            for (int i = 0; i < count; i++)
            {
                var x = radius * Mathf.Cos(Mathf.Deg2Rad * step * i);
                var y = radius * Mathf.Sin(Mathf.Deg2Rad * step * i);
                vectors.Add(new Vector3(x, y, 0));
            }

            return vectors;
        }

        protected void ExecSummonMonster()
        {
            //召唤怪物
            foreach ((string monsterGuid, List<(int waveIndex, int monsterId, int count)> valueTupleList) in
                     _summonDataListDic)
            {
                // The summoner must still be in _monsterAgentList. If it is gone, its requests are
                // skipped and then dropped by the Clear below.
                MonsterAgent firstMonster = _monsterAgentList.Find(agent => agent.MonsterGuid == monsterGuid);
                if (firstMonster == null)
                    continue;
                Vector3 position = firstMonster.Position;
                //计算出本次 召唤数量
                int totalCount = 0;
                foreach ((int waveIndex, int monsterId, int count) valueTuple in valueTupleList)
                {
                    totalCount += valueTuple.count;
                }

                // The index runs across all queued tuples, so each summoned monster gets its own
                // ring point.
                int index = 0;
                List<Vector3> points = GetCirclePoints(totalCount);
                foreach ((int waveIndex, int monsterId, int count) valueTuple in valueTupleList)
                {
                    for (int i = 0; i < valueTuple.count; i++)
                    {
                        CreateMonster(valueTuple.waveIndex, valueTuple.monsterId, 1, position + points[index++], true);
                    }
                }
            }
            
            // All requests are used up each frame, whether or not they were spawned.
            _summonDataListDic.Clear();
        }

        /// <summary>
        /// The wave counter drops at once, while the agent stays in _monsterAgentList until
        /// ClearToDisposeMonster runs. There is no duplicate check here, unlike RemoveLaser and
        /// RemoveBlast.
        /// </summary>
        public void RemoveMonster(MonsterAgent monsterAgent)
        {
            WaveCounterSub(monsterAgent.WaveIndex);
            _toDisposeMonsterList.Add(monsterAgent);
        }

        //波次怪物计数，当为0时通知 波次打完
        private void WaveCounterAdd(int waveIndex)
        {
            // A new wave starts at 1, and later spawns for that wave add to it.
            if (!_waveMonsterCounter.TryAdd(waveIndex, 1))
            {
                _waveMonsterCounter[waveIndex]++;
            }
        }

        /// <summary>
        /// The entry is kept at zero rather than removed, so monsters spawned later for the same
        /// wave count up from there.
        /// </summary>
        private void WaveCounterSub(int waveIndex)
        {

            if (_waveMonsterCounter.ContainsKey(waveIndex))
            {
                _waveMonsterCounter[waveIndex]--;
                if (_waveMonsterCounter[waveIndex] <= 0)
                {
                    WaveAgentBase waveAgent = _waveAgentList.Find(waveAgent => waveAgent.Index == waveIndex);
                    // A wave only counts as finished when its agent is gone or over, so a wave
                    // still spawning does not end just because its monsters are dead for the
                    // moment.
                    if (waveAgent == null || waveAgent.IsOver)
                    {
                        OnWaveFinish(waveIndex);
                    }
                }
            }
        }

        protected virtual void OnWaveFinish(int waveIndex)
        {
        }

        #endregion

        #region 怪物遍历

        /// <summary>
        /// 全体怪物加速
        /// </summary>
        public void ApplyAllMonsterSpeedUp(string monsterGuid, float value, int duration)
        {
            // Each monster gets its own buff instance, with the caller's guid passed as the
            // source.
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                monsterAgent.ApplyBuff(new GameBattle.MonsterBuff.MonsterFasterBuff(monsterGuid, monsterAgent, value,
                    duration));
            }
        }

        /// <summary>
        /// 清理 待清理的怪物
        /// </summary>
        protected void ClearToDisposeMonster()
        {
            // The list is sorted once for each monster removed, so after any removal
            // _monsterAgentList is ordered nearest to the origin first.
            foreach (MonsterAgent disposeMonsterAgent in _toDisposeMonsterList)
            {
                _monsterAgentList.Remove(disposeMonsterAgent);
                disposeMonsterAgent.Dispose();
                SortMonsterDistance();
            }

            _toDisposeMonsterList.Clear();
        }

        //按照距离大本营排序
        protected void SortMonsterDistance()
        {
            // Squared length keeps the same order as distance without a square root. The list is
            // only re-sorted here, not every frame.
            _monsterAgentList.Sort((a, b) => a.Position.sqrMagnitude.CompareTo(b.Position.sqrMagnitude));
        }

        #endregion

        #region 激光

        public LaserAgent CreateLaser(string towerGuid, MonsterAgent monsterAgent)
        {
            // The indexer needs towerGuid to be present; the null check only covers a stored null
            // value.
            TowerAgent tower = TowerAgentDic[towerGuid];
            if (tower == null)
                return null;
            LaserAgent laserAgent = new LaserAgent(towerGuid);
            laserAgent.CreateActor();
            // A laser starts at the tower's fire point, while CreateLightning takes its start
            // point from the caller.
            laserAgent.Position = tower.GetFirePosition();
            laserAgent.SetTargetAgent(monsterAgent);
            laserAgent.StartStateMachine();
            _laserAgentList.Add(laserAgent);
            return laserAgent;
        }

        public LaserAgent CreateLightning(string towerGuid, Vector3 position, MonsterAgent monsterAgent)
        {
            TowerAgent tower = TowerAgentDic[towerGuid];
            if (tower == null)
                return null;
            LightningAgent lightningAgent = new LightningAgent(towerGuid);
            lightningAgent.CreateActor();
            lightningAgent.StartPosition = position;
            lightningAgent.SetTargetAgent(monsterAgent);
            lightningAgent.StartStateMachine();
            // Lightning agents share the laser list, so they are updated, removed and cleared as
            // lasers.
            _laserAgentList.Add(lightningAgent);
            return lightningAgent;
        }

        public void RemoveLaser(LaserAgent laserAgent)
        {
            // The duplicate guard means each laser is queued, and so disposed, only once per
            // flush.
            if (_toDisposeLaserList.Contains(laserAgent))
                return;
            _toDisposeLaserList.Add(laserAgent);
        }

        /// <summary>
        /// 清理激光
        /// </summary>
        protected void ClearToDisposeLaser()
        {
            foreach (LaserAgent laserAgent in _toDisposeLaserList)
            {
                _laserAgentList.Remove(laserAgent);
                laserAgent.Dispose();
            }

            _toDisposeLaserList.Clear();
        }

        #endregion


        #region 爆炸

        public BlastAgent CreateBlast(string towerGuid, Vector3 position, Vector3 targetPosition)
        {
            TowerAgent tower = TowerAgentDic[towerGuid];
            if (tower == null)
                return null;
            BlastAgent blastAgent = new BlastAgent(towerGuid);
            blastAgent.CreateActor();

            blastAgent.Position = position;
            // If position equals targetPosition, Unity's normalized gives a zero vector.
            blastAgent.Direction = (targetPosition - position).normalized;
            blastAgent.StartStateMachine();
            _blastAgentList.Add(blastAgent);
            return blastAgent;
        }

        public void RemoveBlast(BlastAgent blastAgent)
        {
            if (_toDisposeBlastList.Contains(blastAgent))
                return;
            _toDisposeBlastList.Add(blastAgent);
        }

        /// <summary>
        /// 清理爆炸
        /// </summary>
        protected void ClearToDisposeBlast()
        {
            foreach (BlastAgent blastAgent in _toDisposeBlastList)
            {
                _blastAgentList.Remove(blastAgent);
                blastAgent.Dispose();
            }

            _toDisposeBlastList.Clear();
        }

        #endregion

        #region 子弹

        public void CreateBullet(string towerGuid, MonsterAgent monsterAgent)
        {
            TowerAgent tower = TowerAgentDic[towerGuid];
            if (tower == null)
                return;
            // The bullet type is picked per tower type from CodeConfig.BulletTypeDic.
            BulletAgent bulletAgent = BulletFactory.CreateBullet(CodeConfig.BulletTypeDic[tower.TowerType], towerGuid);
            bulletAgent.CreateActor();
            bulletAgent.Position = tower.GetFirePosition();
            bulletAgent.SetTargetAgent(monsterAgent);
            bulletAgent.StartStateMachine();
            _bulletAgentList.Add(bulletAgent);
        }

        public void RemoveBullet(BulletAgent bulletAgent)
        {
            _toDisposeBulletList.Add(bulletAgent);
        }

        /// <summary>
        /// 清理子弹
        /// </summary>
        protected void ClearToDisposeBullet()
        {
            foreach (BulletAgent bulletAgent in _toDisposeBulletList)
            {
                _bulletAgentList.Remove(bulletAgent);
                bulletAgent.Dispose();
            }

            _toDisposeBulletList.Clear();
        }

        #endregion

        #region 特效

        /// <summary>
        /// Unlike the other Create methods, this one does not start a state machine or set a
        /// position; the caller does that with the returned agent.
        /// </summary>
        public EffectAgent CreateEffect(EFFECT_AGENT_TYPE agentType)
        {
            EffectAgent effectAgent = EffectFactory.CreateEffectAgent(agentType);
            effectAgent.CreateActor();
            _effectAgentList.Add(effectAgent);
            return effectAgent;
        }

        public void RemoveEffect(EffectAgent effectAgent)
        {
            _toDisposeEffectList.Add(effectAgent);
        }

        protected void ClearToDisposeEffect()
        {
            foreach (EffectAgent effectAgent in _toDisposeEffectList)
            {
                _effectAgentList.Remove(effectAgent);
                effectAgent.Dispose();
            }

            _toDisposeEffectList.Clear();
        }

        #endregion

        #region 弹射

        /// <summary>
        /// Returns the nearest monster not in the exclude list that is strictly closer than range,
        /// or null. For example, with range 4, monsters at 3 and 5 give the one at 3, and a monster
        /// at exactly 4 is skipped.
        /// </summary>
        public MonsterAgent FindMonsterByRebound(Vector3 targetPosition, List<string> excludeMonsterGuidList,
            float range = 4f)
        {
            MonsterAgent result = null;
            float distance = Single.MaxValue;
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                if (!excludeMonsterGuidList.Contains(monsterAgent.MonsterGuid))
                {
                    float dis = Vector3.Distance(targetPosition, monsterAgent.Position);
                    if (dis < distance && dis < range)
                    {
                        distance = dis;
                        result = monsterAgent;
                    }
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// 寻找塔攻击范围内的怪
        /// 最多10个
        /// </summary>
        public List<MonsterAgent> FindTowerTarget(string towerGuid)
        {
            // An unknown tower gives null, while a known tower with nothing in range gives an
            // empty list.
            if (!TowerAgentDic.TryGetValue(towerGuid, out TowerAgent tower))
            {
                return null;
            }

            List<(MonsterAgent, float)> inRangeList = new List<(MonsterAgent, float)>();
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                float dis = Vector3.Distance(tower.Position, monsterAgent.Position);
                // The range check is inclusive; the results are then sorted nearest to the tower
                // first, and the first 10 are kept.
                if (tower.AttackRange >= dis)
                {
                    inRangeList.Add((monsterAgent, dis));
                }
            }

            inRangeList.Sort((item1, item2) => item1.Item2.CompareTo(item2.Item2));


            List<MonsterAgent> monsterAgents = new List<MonsterAgent>();
            foreach ((MonsterAgent, float) tuple in inRangeList)
            {
                monsterAgents.Add(tuple.Item1);
                if (monsterAgents.Count >= 10)
                    break;
            }

            return monsterAgents;
        }

        /// <summary>
        /// 寻找范围内的怪
        /// </summary>
        public List<MonsterAgent> FindRangeMonsters(Vector3 position, float range)
        {
            // Inclusive radius check. Results follow _monsterAgentList order, which is not sorted
            // by distance to position.
            List<MonsterAgent> result = new List<MonsterAgent>();
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                float dis = Vector3.Distance(position, monsterAgent.Position);
                if (range >= dis)
                {
                    result.Add(monsterAgent);
                }
            }

            return result;
        }

        /// <summary>
        /// 线段到怪物
        /// </summary>
        protected bool IsMonsterInLine(Vector3 pointA, Vector3 pointB, Vector3 monsterPosition)
        {
            Vector3 v1 = pointB - pointA;
            Vector3 v2 = monsterPosition - pointA;

            // 点到线的距离
            var distance = Vector3.Cross(v1, v2).magnitude / v1.magnitude;
            var dot = Vector3.Dot(v2, v1);
            if (distance < 0.1f && dot >= 0 && dot <= v1.sqrMagnitude)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 寻找直线两点范围内的怪
        /// </summary>
        public List<MonsterAgent> FindLineMonsters(Vector3 pointA, Vector3 pointB)
        {
            List<MonsterAgent> monsterAgents = new List<MonsterAgent>();
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                if (IsMonsterInLine(pointA, pointB, monsterAgent.Position))
                {
                    monsterAgents.Add(monsterAgent);
                }
            }

            return monsterAgents;
        }

        /// <summary>
        /// 获得关卡的奖励，波次结算奖励+怪物死亡奖励
        /// </summary>
        /// <returns></returns>
        public List<TypeItemValue> GetStageRewards()
        {
            // Drops are appended with AddRange, not merged, so the same item can appear twice in
            // the result.
            List<TypeItemValue> result = GetWaveRewards();
            result.AddRange(_dropItemList);
            return result;
        }

        /// <summary>
        /// 获得剩余波次的奖励，怪物死亡不加入
        /// </summary>
        /// <returns></returns>
        public virtual List<TypeItemValue> GetWaveRewards()
        {
            return new List<TypeItemValue>();
        }

        /// <summary>
        /// 分身炮核心
        /// </summary>
        /// <param name="radius"></param>
        public void ExecCoreSkillKillAll(float radius, int bossHpPercent, int stunTime)
        {
            // Distance is measured from the origin. The backward loop keeps indices valid if the
            // current monster is removed from the list during the call.
            for (int i = this._monsterAgentList.Count - 1; i >= 0; i--)
            {
                if (Vector3.Distance(_monsterAgentList[i].Position, Vector3.zero) <= radius)
                {
                    _monsterAgentList[i].OnCoreSkillKillAll(bossHpPercent, stunTime);
                }
            }
        }

        /// <summary>
        /// Returns null for the base class; BattleAgent returns its stage table.
        /// </summary>
        public virtual Dictionary<int, float> GetDamageTypeRateDic()
        {
            return null;
        }

        public virtual float GetDamageTypeRate(int damageType)
        {
            return 1;
        }

        /// <summary>
        /// Only sets the flag. The real teardown runs at the end of Update, which is postponed
        /// while the start countdown is still running.
        /// </summary>
        public void Clear()
        {
            _isToBeClear = true;
        }

        /// <summary>
        /// Disposes every live agent and resets the clock, the wave timer and the wave cursor. The
        /// removal queues, the summon queue, the wave counters and the drop list are left as they
        /// are. The start countdown is not restored, and _nextWaveTime = 0 makes the next Tick
        /// start a wave.
        /// </summary>
        protected void InnerClear()
        {
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                monsterAgent.Dispose();
            }

            _monsterAgentList.Clear();
            foreach (BulletAgent bulletAgent in _bulletAgentList)
            {
                bulletAgent.Dispose();
            }

            _bulletAgentList.Clear();
            foreach (LaserAgent laserAgent in _laserAgentList)
            {
                laserAgent.Dispose();
            }

            foreach (BlastAgent blastAgent in _blastAgentList)
            {
                blastAgent.Dispose();
            }

            _blastAgentList.Clear();
            _laserAgentList.Clear();
            foreach (EffectAgent effectAgent in _effectAgentList)
            {
                effectAgent.Dispose();
            }

            _effectAgentList.Clear();
            _waveAgentList.Clear();
            _battleTime = 0;
            _nextWaveTime = 0;
            _waveIndex = 0;
        }

        /// <summary>
        /// Only detaches event listeners. Agents are disposed through InnerClear, not here.
        /// </summary>
        public void Dispose()
        {
            _eventGroup.RemoveAllListener();
        }
    }
}
