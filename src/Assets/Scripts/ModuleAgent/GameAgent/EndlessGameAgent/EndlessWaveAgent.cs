/*
 * Builds one endless-mode wave from its config row. The constructor loads the wave by index, rolls
 * the monster roster, converts the refresh settings, builds the damage-type rate map and marks
 * boss waves by modulo. RefreshMonster runs the base refresh. On the last refresh of a boss wave
 * it raises the warning and spawns one or two random bosses at the origin. GetDamageTypeRate falls
 * back to 1 for any type without a rate.
 */
using System.Collections.Generic;
using cfg;
using GameScripts.GameAgent;
using GameScripts.GameFunc;
using UnityEngine;

namespace GameScripts.EndlessGameAgent
{
    public class EndlessWaveAgent:WaveAgentBase
    {
        /// <summary>
        /// 配置
        /// </summary>
        private EndlessWave _endlessWaveConfig;
        /// <summary>
        /// 伤害加成
        /// </summary>
        private Dictionary<int, float> _damageTypeRateDic;
        
        /// <summary>
        /// 是否存在boss
        /// </summary>
        private bool IsExistBoss
        {
            get;
        }
        
        /// <summary>
        /// 是否存在额外的boss
        /// </summary>
        private bool IsExistExtraBoss { get; }
        
        /// <summary>
        /// 波次持续时间
        /// </summary>
        public float WaveDurationTime => _refreshTimes*_refreshInterval;

        /// <summary>
        /// 获取当前阶段的怪物
        /// </summary>
        /// <returns></returns>
        List<ItemValue> GetMonsterList()
        {
            // Every rolled monster gets the same level, the endless base InitLevel.
            int initLevel = GameBase.Locator.ConfigManager.GetEndlessBase().InitLevel;
            List<ItemValue> result =  new List<ItemValue>();
            for (int i = 0; i < _endlessWaveConfig.MonsterCount; i++)
            {
                int monsterCount = _endlessWaveConfig.MonsterList.Count;
                // Random.Range with ints excludes the upper bound, so the index stays in range.
                // Picks are with replacement, so one id can repeat. An empty MonsterList with a
                // positive MonsterCount throws on the indexer.
                int randomIndex = Random.Range(0, monsterCount);
                int monsterId = _endlessWaveConfig.MonsterList[randomIndex];
                result.Add(new ItemValue(monsterId,initLevel));
            }
            return result;
        }
        
        /// <summary>
        /// The config must be loaded first because GetMonsterList and InitDamageRateDic both read
        /// it.
        /// </summary>
        public EndlessWaveAgent(int waveIndex)
        {
            this._waveIndex = waveIndex;
            _endlessWaveConfig = GameBase.Locator.ConfigManager.GetEndlessWave(waveIndex);
            _monsterList = GetMonsterList();
            _refreshTimes = _endlessWaveConfig.RefreshCount;
            // Milliseconds become seconds, and dividing by 1000f keeps the fraction: 1500 becomes
            // 1.5, and with 10 refreshes WaveDurationTime is 15 seconds.
            _refreshInterval = _endlessWaveConfig.RefreshInterval/1000f;
            InitDamageRateDic();
            EndlessBase endlessBase = GameBase.Locator.ConfigManager.GetEndlessBase();
            // Wave 10 with BossWaveInterval 5 is a boss wave; wave 7 is not.
            IsExistBoss = _waveIndex % endlessBase.BossWaveInterval ==0;
            IsExistExtraBoss = _waveIndex % endlessBase.BossWaveIntervalExtra ==0;
        }
        
        /// <summary>
        /// 初始化伤害加成字典
        /// </summary>
        void InitDamageRateDic()
        {
            List<int> damageReduction = _endlessWaveConfig.DamageReduction;
            // Only the first two entries are used; with fewer than two the map stays null.
            if (damageReduction.Count>1)
            {
                _damageTypeRateDic = EndlessFunc.GetDamageTypeRateDic(damageReduction[0],
                    damageReduction[1]);
            }
        }

        public Dictionary<int,float>  GetDamageTypeRateDic()
        {
            return _damageTypeRateDic;
        }
        
        /// <summary>
        /// 获取随机的boss id
        /// </summary>
        /// <returns></returns>
        int GetRandomBossMonsterId()
        {
            List<int> cfgBossList = _endlessWaveConfig.BossList;
            int count = cfgBossList.Count;
            int randomIndex = Random.Range(0, count);
            return cfgBossList[randomIndex];
        }
        
        /// <summary>
        /// 刷新怪物
        /// </summary>
        protected override void RefreshMonster()
        {
            base.RefreshMonster();
            // The boss spawns only when _refreshCount equals _refreshTimes, checked after the base
            // refresh has run.
            if (IsExistBoss && _refreshCount==_refreshTimes)
            {
                EventDefines.GameEventDefine.StageBossWarningEvent.SendEventMessage();
                GameBase.Locator.BattleManager.BattleAgent?
                    .CreateMonster(_waveIndex,GetRandomBossMonsterId(),1,Vector3.zero,false);
                // The extra boss also needs IsExistBoss, so a wave matching only
                // BossWaveIntervalExtra gets no boss.
                if (IsExistExtraBoss)
                {
                    GameBase.Locator.BattleManager.BattleAgent?
                        .CreateMonster(_waveIndex,GetRandomBossMonsterId(),1,Vector3.zero,false);
                }
            }
          
        }
        

        /// <summary>
        /// 伤害加成
        /// </summary>
        public float GetDamageTypeRate(int damageType)
        {
            // No map, or no entry for the type, means an unchanged multiplier of 1.
            if (_damageTypeRateDic==null) return 1;
            if (!_damageTypeRateDic.ContainsKey(damageType)) return 1;
            return _damageTypeRateDic[damageType];
        }
        
        

    }
}
