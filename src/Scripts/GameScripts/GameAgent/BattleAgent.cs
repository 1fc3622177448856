/*
 * Runs one configured stage on top of the shared battle loop: the constructor loads the stage and
 * its wave list, then fixes the total battle time, the collection bonus damage and the damage-type
 * multipliers for the whole battle. On each one-second tick the base class counts time down and
 * calls ExecuteWave here, which starts the next WaveAgent. The stage ends once every wave has been
 * started and no wave agent or monster is left. Reward queries read the same wave cursor and live
 * monster list, and the kill counters are pushed into player data only when KillStatistics is
 * called.
 */
using System.Collections.Generic;
using cfg;
using GameScripts.GameBattle;

namespace GameScripts.GameAgent
{
    /// <summary>
    /// 关卡逻辑
    /// </summary>
    public class BattleAgent : BattleAgentBase
    {
        private int _stageId;
        private Stage _stageConfig;
        /// <summary>
        /// Total kills in this battle; it is only pushed to player data by KillStatistics.
        /// </summary>
        private int _killMonsterCount;
        /// <summary>
        /// Kills per monster id, fed by KillMonsterIdAdd and later added to gallery progress.
        /// </summary>
        private Dictionary<int, int> _killMonsterCountDic;
        private BattleStatistics _battleStatistics;
        private List<Wave> _waveList;

        /// <summary>
        /// Multiplier per damage type, built once from the stage config; types not listed here
        /// count as 1.
        /// </summary>
        private Dictionary<int, float> _damageTypeRateDic;
        /// <summary>
        /// Bonus damage from completed achievements, applied to every monster id.
        /// </summary>
        private int _achievementDamage;
        /// <summary>
        /// Bonus damage per monster id from unlocked gallery entries.
        /// </summary>
        private Dictionary<int, int> _galleryDamageDic;

        private bool IsWaveEnd => _waveAgentList.Count == 0;
        private bool IsMonsterEnd => _monsterAgentList.Count == 0;
        /// <summary>
        /// All three conditions are needed: monsters can still be alive after every wave agent has
        /// finished, and there can be a gap between waves with no wave agent running before the
        /// last index is reached.
        /// </summary>
        private bool IsStageEnd => IsWaveEnd && IsMonsterEnd && _waveIndex >= _waveList.Count;
        public BattleStatistics BattleStatistics => _battleStatistics;

        /// <summary>
        /// Config lookups come first, because the Init methods below read _waveList and
        /// _stageConfig.
        /// </summary>
        public BattleAgent(int stageId)
        {
            _stageId = stageId;
            _stageConfig = GameBase.Locator.ConfigManager.GetStage(_stageId);
            _waveList = GameBase.Locator.ConfigManager.GetWaveList(_stageId);
            _killMonsterCountDic = new Dictionary<int, int>();
            _battleStatistics = new BattleStatistics();
            InitBattleTotalTime();
            InitCollectionExtraDamage();
            InitDamageTypeRate();
        }

        private void InitBattleTotalTime()
        {
            // Waves start one WaveInterval apart, so there are Count - 1 gaps. For example, 5
            // waves with an interval of 20 give 80.
            _battleTotalTime = (_waveList.Count - 1) * _stageConfig.WaveInterval;
        }

        /// <summary>
        /// Totals are fixed when the agent is built, so achievements or gallery entries unlocked
        /// during the battle only count in a later battle. Each source is read only while its
        /// function is open.
        /// </summary>
        private void InitCollectionExtraDamage()
        {
            _achievementDamage = 0;
            if (GameFunc.CommonFunc.GetIsFuncOpen((int)Enum.FUNCTION.Achievement))
            {
                foreach ((int achievementId, int value) in GameBase.Locator.DataManager.GetAchievementStateDic())
                {
                    if (value == (int)Enum.ACHIEVEMENT_STATE.COMPLETE)
                    {
                        Achievement achievement = GameBase.Locator.ConfigManager.GetAchievement(achievementId);
                        if (achievement.EffectType == (int)Enum.ACHIEVEMENT_EFFECT_TYPE.ExtraDamage)
                        {
                            _achievementDamage += achievement.EffectParam;
                        }
                    }
                }
            }

            // Several unlocked gallery entries for the same monster id add up, so two entries of 3
            // and 2 give that monster 5.
            this._galleryDamageDic = new Dictionary<int, int>();
            if (GameFunc.CommonFunc.GetIsFuncOpen((int)Enum.FUNCTION.Gallery))
            {
                foreach ((int galleryId, int value) in GameBase.Locator.DataManager.GetGalleryStateDic())
                {
                    if (value == (int)Enum.GALLERY_STATE.UNLOCK)
                    {
                        Gallery gallery = GameBase.Locator.ConfigManager.GetGallery(galleryId);
                        if (!_galleryDamageDic.ContainsKey(gallery.MonsterId))
                        {
                            _galleryDamageDic[gallery.MonsterId] = 0;
                        }

                        _galleryDamageDic[gallery.MonsterId] += gallery.ExtraDamage;
                    }
                }
            }
        }

        /// <summary>
        /// The achievement bonus always applies, and the gallery bonus only applies for a matching
        /// monster id. For example, with an achievement total of 5 and a gallery total of 3 for
        /// monster 1001, monster 1001 gets 8 and any other monster gets 5.
        /// </summary>
        public int GetCollectionExtraDamage(int monsterId)
        {
            int extraDamage = 0;
            if (_galleryDamageDic.ContainsKey(monsterId))
            {
                extraDamage += _galleryDamageDic[monsterId];
            }

            return _achievementDamage + extraDamage;
        }

        /// <summary>
        /// Counts are in units of 1/10000, and the same type may appear in both lists or more than
        /// once. For example, +2000 and -500 for one type give 1 + 0.2 - 0.05 = 1.15. No clamp is
        /// applied.
        /// </summary>
        private void InitDamageTypeRate()
        {
            _damageTypeRateDic = new Dictionary<int, float>();

            foreach (ItemValue itemValue in _stageConfig.DamageTypeIncrease)
            {
                if (!_damageTypeRateDic.ContainsKey(itemValue.ItemId))
                {
                    _damageTypeRateDic[itemValue.ItemId] = 1;//初始一倍
                }

                _damageTypeRateDic[itemValue.ItemId] += itemValue.Count / 10000f;
            }

            foreach (ItemValue itemValue in _stageConfig.DamageTypeReduction)
            {
                if (!_damageTypeRateDic.ContainsKey(itemValue.ItemId))
                {
                    _damageTypeRateDic[itemValue.ItemId] = 1;//初始一倍
                }

                _damageTypeRateDic[itemValue.ItemId] -= itemValue.Count / 10000f;
            }
        }

        public override Dictionary<int, float> GetDamageTypeRateDic()
        {
            return _damageTypeRateDic;
        }

        /// <summary>
        /// Types missing from the stage config are neutral, with a multiplier of 1.
        /// </summary>
        public override float GetDamageTypeRate(int damageType)
        {
            if (_damageTypeRateDic.ContainsKey(damageType))
            {
                return _damageTypeRateDic[damageType];
            }

            return 1;
        }

        /// <summary>
        /// base.Tick runs first, so a wave started on this tick is already in _waveAgentList before
        /// the end check. The check runs once a second, on the tick.
        /// </summary>
        protected override void Tick()
        {
            base.Tick();
            if (IsStageEnd)
            {
                GameBase.Locator.BattleManager.EndBattle(true, true);
            }
        }

        //波次逻辑
        protected override void ExecuteWave()
        {
            // Once every wave is used, further ticks do nothing here. The base Tick keeps counting
            // _nextWaveTime below zero.
            if (_waveIndex >= _waveList.Count)
                return;
            Wave waveConfig = _waveList[_waveIndex];

            // A null entry is skipped, but the index and timer still advance, so it uses up a wave
            // slot.
            if (waveConfig != null)
            {
                UnityEngine.Debug.Log($" Execute Wave {waveConfig.Index}  array Index {_waveIndex}");
                WaveAgent waveAgent = new WaveAgent(waveConfig);
                _waveAgentList.Add(waveAgent);
            }

            // The timer restarts at the interval. The first wave fires on the first tick because
            // the base timer starts at 0.
            _nextWaveTime = _stageConfig.WaveInterval;
            _waveIndex++;
        }

        /// <summary>
        /// waveIndex is treated as one-based, so waveIndex 1 reads _waveList[0].
        /// </summary>
        public override int GetWaveLevel(int waveIndex)
        {
            return _waveList[waveIndex - 1].MonsterLevel;
        }

        /// <summary>
        /// Drops build up here during the battle and are appended to the stage rewards by
        /// GetStageRewards.
        /// </summary>
        public void AddDropItem(TypeItemValue typeItemValue)
        {
            TypeItemValue.Add(_dropItemList, typeItemValue);
        }

        /// <summary>
        /// Rewards cover waves that have started and have no monster left in _monsterAgentList. For
        /// example, if waves with Index 1, 2 and 3 have started and a wave-2 monster is still
        /// listed, only waves 1 and 3 pay out.
        /// </summary>
        public override List<TypeItemValue> GetWaveRewards()
        {
            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            for (int i = 0; i < _waveIndex; i++)
            {
                dic[_waveList[i].Index] = true;
            }

            // A monster queued by RemoveMonster stays in _monsterAgentList until
            // ClearToDisposeMonster runs, so until then it still blocks its wave's reward.
            foreach (MonsterAgent monsterAgent in _monsterAgentList)
            {
                dic.Remove(monsterAgent.WaveIndex);
            }

            //波剩余
            List<TypeItemValue> result = new List<TypeItemValue>();
            // Rewards are merged in config order, through TypeItemValue.Add.
            foreach (Wave wave in _waveList)
            {
                if (dic.ContainsKey(wave.Index))
                {
                    foreach (TypeItemValue rewards in wave.RewardList)
                    {
                        TypeItemValue.Add(result, rewards);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 获得某个索引的破局礼包奖励
        /// </summary>
        public List<TypeItemValue> GetFirstBreakRewards(int index)
        {
            List<TypeItemValue> result = new List<TypeItemValue>();
            List<TypeItemValue> rewards = null;
            // index must be 1, 2 or 3; any other value leaves rewards as null when the loop below
            // starts.
            switch (index)
            {
                case 1:
                    rewards = _stageConfig.StageReward1;
                    break;
                case 2:
                    rewards = _stageConfig.StageReward2;
                    break;
                case 3:
                    rewards = _stageConfig.StageReward3;
                    break;
            }

            foreach (TypeItemValue itemValue in rewards)
            {
                TypeItemValue.Add(result, itemValue);
            }

            return result;
        }

        public string GetWaveTxt()
        {
            // Matches the wave timing: the first wave starts at second 1 and the next at 1 +
            // interval. For example, with an interval of 20, battleTime 21 gives ceil(1.05) = 2,
            // shown as "2/5" for 5 waves. Before the first tick it shows "0/5".
            int waveNumber = UnityEngine.Mathf.CeilToInt((float)_battleTime / _stageConfig.WaveInterval);
            waveNumber = UnityEngine.Mathf.Min(waveNumber, _waveList.Count);
            return $"{waveNumber}/{_waveList.Count}";
        }

        /// <summary>
        /// The ratio can go above 1, because _battleTime keeps rising after the last wave while
        /// monsters are still alive.
        /// </summary>
        public float GetStageTimeRate()
        {
            return (float)_battleTime / _battleTotalTime;
        }


        #region 统计数据

        public void DamageStatistics(string towerGuid, int damageValue)
        {
            _battleStatistics.DamageStatistics(towerGuid, damageValue);
        }

        public void KillMonsterAdd()
        {
            _killMonsterCount++;
        }

        /// <summary>
        /// Counts start at 0 the first time a monster id is seen.
        /// </summary>
        public void KillMonsterIdAdd(int monsterId)
        {
            if (!_killMonsterCountDic.ContainsKey(monsterId))
            {
                _killMonsterCountDic[monsterId] = 0;
            }

            _killMonsterCountDic[monsterId]++;
        }

        //统计只在胜利才加成
        public void KillStatistics()
        {
            // The total and per-monster counts are each added once, in one call per target.
            GameBase.Locator.DataManager.AddDailyTaskValueOperation(Enum.TASK_TYPE.KillMonster, _killMonsterCount);
            GameBase.Locator.DataManager.AddAchievementValueOperation((int)Enum.ACHIEVEMENT_TYPE.KillMonster,
                _killMonsterCount);
            foreach ((int monsterId, int value) in _killMonsterCountDic)
            {
                GameBase.Locator.DataManager.AddGalleryValueOperation(monsterId, value);
            }

            // Runs after all gallery values have been added, so every monster's new count is
            // included in the state check.
            GameBase.Locator.DataManager.CheckGalleryState();
        }

        #endregion
    }
}
