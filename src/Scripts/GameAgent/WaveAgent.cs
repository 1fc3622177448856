/*
 * Spawns one wave of monsters from its config, creating every listed monster group each time the
 * refresh interval elapses. WaveAgent reads the wave config and raises the boss warning event at
 * construction when any listed monster is a boss; WaveAgentBase holds the timer, counts refreshes
 * and reports the wave over once the configured number of refreshes is reached.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class WaveAgent : WaveAgentBase
    {
        /// <summary>
        /// True when at least one listed monster's config type is BOSS; it checks every entry
        /// rather than stopping early.
        /// </summary>
        protected bool IsExistBoss {
            get {
                var result = false;
                _monsterList.ForEach(item =>
                {
                    if (GameBase.Locator.ConfigManager.GetMonster(item.ItemId).Type == (int)MONSTER_TYPE.BOSS)
                    {
                        result = true;
                    }
                });
                return result;
            }
        }
        public WaveAgent(Wave waveConfig)
        {
            Debug.Log("Create Wave " + waveConfig.Index.ToString()) ;
            _waveIndex = waveConfig.Index;
            _monsterList = waveConfig.MonsterList;
            _refreshTimes = waveConfig.RefreshTimes;
            // The config gives milliseconds; 1500 becomes 1.5 seconds, the unit the frame time
            // added in Update uses.
            _refreshInterval = waveConfig.RefreshInterval / 1000f;

            if (IsExistBoss)
            {
                GameEventDefine.StageBossWarningEvent.SendEventMessage();
            }
        }
    }
    
    public class WaveAgentBase
    {
        protected int _waveIndex;
        protected List<ItemValue> _monsterList;
        protected int _refreshCount;
        protected int _refreshTimes;
        protected float _refreshInterval;
        /// <summary>
        /// Starts at 1000 so the first Update already meets any interval under 1000 and spawns at
        /// once.
        /// </summary>
        protected float _frequencyTime = 1000;

        /// <summary>
        /// Example: RefreshTimes 3 makes this true right after the third refresh.
        /// </summary>
        public bool IsOver => _refreshCount >= _refreshTimes;
        public int Index => _waveIndex;

        public void Update(float deltaTime)
        {
            _frequencyTime += deltaTime;
            if (_frequencyTime >= _refreshInterval)
            {
                // The timer restarts at zero, so any time past the interval is dropped rather than
                // carried over.
                _frequencyTime = 0f;
                RefreshMonster();
            }
        }

        protected virtual void RefreshMonster()
        {
            // Counted before spawning, so the log shows 1/N on the first refresh.
            _refreshCount++;
            foreach (var monsterInfo in _monsterList)
            {
                Debug.Log(
                    $"Wave Agent {Index} Refresh {_refreshCount}/{_refreshTimes} Monster {monsterInfo.ItemId}, Count {monsterInfo.Count} ");
                // Each list entry spawns Count monsters of its ItemId; nothing spawns when there
                // is no battle agent, but the refresh still counts.
                Locator.BattleManager.BattleAgent?.CreateMonster(_waveIndex, monsterInfo.ItemId, monsterInfo.Count, Vector3.zero);
            }
        }
    }
}
