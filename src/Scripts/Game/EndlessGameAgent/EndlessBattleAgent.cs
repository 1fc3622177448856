/*
 * Runs endless mode's wave and entry progress: waves grant experience, every 100 experience raises
 * the level and opens an entry selection window, and each chosen entry changes tower build counts,
 * default levels, skill effects, attributes or core HP. Chosen entries are counted in
 * _entryDictionary and replayed through InnerSelectEntry when a save is loaded, so the save only
 * stores ids and counts. The entry pool draws the random choices and is narrowed as tower types
 * unlock, lock or entries reach their cap. Other agents query this state through the public
 * getters, and changes are announced through events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Event;
using GameScripts.Enum;
using GameScripts.GameAgent;
using GameScripts.GameData;
using static GameScripts.EventDefines.EndlessEventDefine;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.GameFunc;
using GameScripts.DataModel;
using cfg;

namespace GameScripts.EndlessGameAgent
{
    public class EndlessBattleAgent : BattleAgentBase
    {
        /// <summary>
        /// Index of the last finished wave; saves and wave rewards use it, while the base class's
        /// _waveIndex already points at the next wave to start.
        /// </summary>
        private int _lastWaveIndex;

        /// <summary>
        /// Level and leftover experience; CheckAgentExp keeps _agentExp below LevelUpExp after each
        /// wave.
        /// </summary>
        private int _agentLevel;
        private int _agentExp;
        /// <summary>
        /// Rounded-up length of the current wave in seconds, set in ExecuteWave and used as the
        /// denominator of GetEndlessWaveTimeRate.
        /// </summary>
        private int _waveDurationTime;
        /// <summary>
        /// Revive state as an int cast of ENDLESS_DATA_REVIVE_STATE; it is written to the save by
        /// SaveData.
        /// </summary>
        private int _reviveState;

        private EndlessWaveAgent _curWaveAgent;

        /// <summary>
        /// Entry id to the number of times it has been chosen; this is the source of truth that is
        /// saved and replayed.
        /// </summary>
        private Dictionary<int, int> _entryDictionary;
        private EndlessEntryPool _entryPool;

        /// <summary>
        /// Remaining builds per tower type; Tower entries add one and each build or loaded saved
        /// tower takes one.
        /// </summary>
        private Dictionary<int, int> _towerBuildCountDic;
        /// <summary>
        /// Default level per tower type, raised by TowerLevelUp entries; types missing here count
        /// as level 1.
        /// </summary>
        private Dictionary<int, int> _towerDefaultLevelDic;
        /// <summary>
        /// Skill-effect entry id to the number of times it was chosen, turned into per-tower values
        /// by GetTowerSkillEffectDic.
        /// </summary>
        private Dictionary<int, int> _towerSkillEffectEntryDic;
        /// <summary>
        /// Tower type to attribute type to summed value; tower type 0 holds attributes that
        /// GetTowerAttributeDic applies to every tower.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> _towerAttributeDic;

        public Dictionary<int, int> TowerBuildCountDic => _towerBuildCountDic;
        public int LastWaveIndex => _lastWaveIndex;

        private const int LevelUpExp = 100;

        public EndlessBattleAgent()
        {
            // The wave counter starts at 1, so the first ExecuteWave builds wave 1 unless a save
            // overrides it.
            _waveIndex = 1;
            _entryPool = new EndlessEntryPool();
            _entryDictionary = new Dictionary<int, int>();
            _towerBuildCountDic = new Dictionary<int, int>();
            _towerDefaultLevelDic = new Dictionary<int, int>();
            _towerSkillEffectEntryDic = new Dictionary<int, int>();
            _towerAttributeDic = new Dictionary<int, Dictionary<int, int>>();
            // Listeners are added before the save is read, so removal events are handled from the
            // start.
            AddListeners();
            if (GameBase.Locator.DataManager.GetIsEndlessDataSave())
            {
                ReadSaveData();
            }
            else
            {
                // A new run opens the selection window at once; with no entries chosen,
                // GetRandomEntryList returns the first-pick list.
                PopRandomEntry();
            }
        }

        private void ReadSaveData()
        {
            EndlessSaveData data = GameBase.Locator.DataManager.EndlessSaveData;
            _agentExp = data.Exp;
            _agentLevel = data.Level;
            // A save holds the last finished wave, so play resumes on the next one: saved wave 5
            // gives _lastWaveIndex 5 and _waveIndex 6.
            _waveIndex = data.WaveIndex + 1;
            _lastWaveIndex = data.WaveIndex;
            _reviveState = data.ReviveState;
            // Replaying each saved entry as many times as it was counted rebuilds counts, build
            // charges, levels, attributes and pool state exactly as live selection did.
            foreach (var v in data.EntryCountDic)
            {
                for (var i = 0; i < v.Value; i++)
                {
                    InnerSelectEntry(v.Key);
                }
            }
            // Each saved tower was already built, so one build charge of its type is taken back
            // for it; the check keeps counts from going below zero.
            foreach (var v in data.TowerSaveDataDic.Values)
            {
                int towerType = v.Type;
                if (_towerBuildCountDic.ContainsKey(towerType) && _towerBuildCountDic[towerType] > 0)
                {
                    _towerBuildCountDic[towerType] -= 1;
                }
            }
            SaveReviveData();
            // 塔建造信息
            SendTowerBuildInfoText();
            // When a revive is available, the state is moved to 2 in both the shared revive data
            // and this agent, and a new entry choice is offered; otherwise the battle time scale
            // is set and play continues.
            if (_reviveState == (int)ENDLESS_DATA_REVIVE_STATE.ReviveAvailable)
            {
                EndlessFunc.ReviveData.ReviveState = 2;
                _reviveState = 2;
                PopRandomEntry();
            }
            else
            {
                GameBase.Locator.GameManager.SetBattleTimeScale();
            }
        }

        /// <summary>
        /// Returns two parallel lists in one object list: the drawn entry ids, and for each a sub
        /// entry id, which is the tower type's initial entry for Tower entries and 0 for all
        /// others.
        /// </summary>
        private List<object> GetEntryDataList()
        {
            List<int> entryIdList = GetRandomEntryList();
            List<int> subEntryIdList = new List<int>();
            foreach (int entryId in entryIdList)
            {
                EndlessEntry entry = GameBase.Locator.ConfigManager.GetEndlessEntry(entryId);
                if (entry.EffectType == (int)ENDLESS_ENTRY_TYPE.Tower)
                {
                    int subEntryId = EndlessFunc.GetInitEntryByTowerType(entry.EffectValue);
                    subEntryIdList.Add(subEntryId);
                }
                else
                {
                    subEntryIdList.Add(0);
                }
            }
            List<object> dataList = new List<object>();
            dataList.Add(entryIdList);
            dataList.Add(subEntryIdList);
            return dataList;
        }

        /// <summary>
        /// Redraws the choices for a window that is already open, sending them by event instead of
        /// opening a new window.
        /// </summary>
        public void RefreshRandomEntry()
        {
            EndlessEntryRefreshEvent.SendEventMessage(GetEntryDataList());
        }

        private void PopRandomEntry()
        {
            GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.ENDLESS_SELECT, GetEntryDataList());
        }

        /// <summary>
        /// Example: a wave lasting 30.2 seconds gives _waveDurationTime 31 and _nextWaveTime 33,
        /// two seconds longer than the wave; _waveIndex then moves on to the following wave.
        /// </summary>
        protected override void ExecuteWave()
        {
            _curWaveAgent = new(_waveIndex);
            _waveAgentList.Add(_curWaveAgent);
            _waveDurationTime = Mathf.CeilToInt(_curWaveAgent.WaveDurationTime);
            _nextWaveTime = Mathf.CeilToInt(_curWaveAgent.WaveDurationTime) + 2;
            _waveIndex += 1;
            EndlessInfoLabelUpdateEvent.SendEventMessage();
        }

        private List<int> GetRandomEntryList()
        {
            // Until the first entry is chosen, the choices come from EndlessFunc's first-pick list
            // instead of the weighted pool.
            if (_entryDictionary.Count == 0)
            {
                return EndlessFunc.GetFirstRandomCellIdList();
            }
            return _entryPool.GetRandomTriple();
        }

        /// <summary>
        /// Public selection path: applies the entry, then stores the entry counts and a full save
        /// before the select event goes out, so listeners such as the field agent run after the
        /// state is saved.
        /// </summary>
        public void SelectEntry(int entryId)
        {
            InnerSelectEntry(entryId);
            GameBase.Locator.DataManager.SetEndlessEntryDic(_entryDictionary);
            SaveData();
            SaveReviveData();
            EndlessEntrySelectEvent.SendEventMessage(entryId);
        }

        private void InnerSelectEntry(int entryId)
        {
            // 记录数量
            if (!_entryDictionary.TryAdd(entryId, 1))
            {
                _entryDictionary[entryId] += 1;
            }
            EndlessEntry entry = GameBase.Locator.ConfigManager.GetEndlessEntry(entryId);
            // The branches are checked in this order and only the first match runs; a skill-effect
            // entry is any type for which TowerEntryConvert returns nonzero.
            if (entry.EffectType == (int)ENDLESS_ENTRY_TYPE.Tower) // 建造塔
            {
                // Unlocking the type makes its type-specific entries eligible in the pool before
                // the build charge is added.
                _entryPool.UnlockTowerType(entry.EffectValue);
                OnTowerBuildCountAdd(entry.EffectValue);
            }
            else if (entry.EffectType == (int)ENDLESS_ENTRY_TYPE.TowerLevelUp) // 塔升级
            {
                OnTowerBuildLevelAdd(entry.TowerType, entry.EffectValue);
                // Besides raising the default level for new towers, the data manager is told to
                // upgrade, which leads to EndlessTowerUpgradeEvent for towers already built.
                GameBase.Locator.DataManager.EndlessTowerUpgradeOperation(entry.TowerType);
            }
            else if (EndlessFunc.TowerEntryConvert(entry.EffectType) != 0) // 塔技能效果
            {
                OnTowerSkillEffectEntryAdd(entry.EntryId);
                EndlessTowerEffectUpdateEvent.SendEventMessage(entry.TowerType);
            }
            else if (EndlessFunc.IsTowerAttribute(entry.EffectType)) // 塔属性
            {
                OnTowerAttributeAdd(entry.TowerType, entry.EffectType, entry.EffectValue);
                EndlessTowerAttributeUpdateEvent.SendEventMessage(entry.TowerType);
            }
            else if (entry.EffectType == (int)ENDLESS_ENTRY_TYPE.CoreHpRecover) // 核心恢复
            {
                // The effect value is in permyriad and is turned into a fraction before it is
                // sent.
                EndlessCoreHpRecoverEvent.SendEventMessage(GameUtils.GetPermyriad(entry.EffectValue));
            }
            // 达到上限，移除词条
            if (entry.MaxCount != 0 && entry.MaxCount <= _entryDictionary[entryId])
            {
                Debug.Log("[无尽模式]移除词条 " + entryId.ToString());
                _entryPool.Remove(entryId);
            }
        }

        /// <summary>
        /// Stores core and tower HP as ceiled permyriads: 0.4537 gives 4537 and 0.45371 gives 4538.
        /// </summary>
        private void SaveData()
        {
            BattleFieldAgent field = GameBase.Locator.GameManager.BattleField;
            int coreHp = Mathf.CeilToInt(field.GetCoreHpPercent() * 10000);
            Dictionary<string, int> towerHpDic = new();
            foreach (TowerAgent tower in field.TowerAgentDic.Values)
            {
                towerHpDic[tower.TowerGuid] = Mathf.CeilToInt(tower.HpPercent * 10000);
            }
            GameBase.Locator.DataManager.EndlessDataSaveOperation(coreHp, _lastWaveIndex, _agentLevel, _agentExp, _reviveState, towerHpDic);
        }

        /// <summary>
        /// Adds the finished wave's configured experience and records it as the last finished wave
        /// before leveling is checked.
        /// </summary>
        protected override void OnWaveFinish(int waveIndex)
        {
            Debug.Log("OnWaveFinish " + waveIndex.ToString());
            EndlessWave waveConfig = GameBase.Locator.ConfigManager.GetEndlessWave(waveIndex);
            _lastWaveIndex = waveIndex;
            _agentExp += waveConfig.Exp;
            CheckAgentExp();
        }

        /// <summary>
        /// Whole levels are taken out of experience at once: 250 experience gives 2 levels and
        /// leaves 50; the selection window opens only when at least one level is gained.
        /// </summary>
        private void CheckAgentExp()
        {
            int add = _agentExp / LevelUpExp;
            if (add > 0)
            {
                _agentExp -= add * LevelUpExp;
                _agentLevel += add;
                PopRandomEntry();
            }
        }

        /// <summary>
        /// Builds one line per tower type that still has charges, using its level-1 config name; it
        /// returns an empty string when none can be built.
        /// </summary>
        public string GetTowerBuildInfoText()
        {
            List<int> towerIdList = GetEnableBuildTowerIdList();
            string content = "";
            if (towerIdList.Count > 0)
            {
                content = "可建造防御塔：\n";
                foreach (int type in towerIdList)
                {
                    cfg.Tower config = GameBase.Locator.ConfigManager.GetTower(type, 1);
                    content += string.Format("{0} x{1}\n", config.Name, _towerBuildCountDic[type]);
                }
            }
            return content;
        }

        /// <summary>
        /// Sends no text; listeners read GetTowerBuildInfoText themselves when the info label
        /// update arrives.
        /// </summary>
        private void SendTowerBuildInfoText()
        {
            EndlessInfoLabelUpdateEvent.SendEventMessage();
        }

        private void OnTowerBuildCountAdd(int towerType)
        {
            if (!_towerBuildCountDic.TryAdd(towerType, 1))
            {
                _towerBuildCountDic[towerType] += 1;
            }
            SendTowerBuildInfoText();
        }

        /// <summary>
        /// 校验能建造并减少剩余次数
        /// </summary>
        public bool CheckTowerBuildCountSub(int towerType)
        {
            if (_towerBuildCountDic.ContainsKey(towerType) && _towerBuildCountDic[towerType] > 0)
            {
                _towerBuildCountDic[towerType] -= 1;
                SendTowerBuildInfoText();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A new type starts at 1 plus the increase, and the level is capped at the number of
        /// configured levels: an increase of 1 on a type with 3 levels gives 2, then 3, then stays
        /// 3.
        /// </summary>
        private void OnTowerBuildLevelAdd(int towerType, int levelUp)
        {
            if (!_towerDefaultLevelDic.TryAdd(towerType, 1 + levelUp))
            {
                _towerDefaultLevelDic[towerType] += levelUp;
            }
            List<cfg.Tower> upgradeConfig = GameBase.Locator.ConfigManager.GetTowerLevelList(towerType);
            if (_towerDefaultLevelDic[towerType] > upgradeConfig.Count)
            {
                _towerDefaultLevelDic[towerType] = upgradeConfig.Count;
            }
        }

        public int GetTowerLevel(int towerType)
        {
            if (_towerDefaultLevelDic.ContainsKey(towerType))
            {
                return _towerDefaultLevelDic[towerType];
            }
            return 1;
        }

        private void OnTowerSkillEffectEntryAdd(int entryId)
        {
            if (!_towerSkillEffectEntryDic.TryAdd(entryId, 1))
            {
                _towerSkillEffectEntryDic[entryId] += 1;
            }
        }

        /// <summary>
        /// For each skill-effect entry of the given tower type, the value is EffectValue times the
        /// times chosen, stored under the converted skill effect type; two picks of a 150 entry
        /// give 300.
        /// </summary>
        public Dictionary<int, int> GetTowerSkillEffectDic(int towerType)
        {
            Dictionary<int, int> resDic = new();
            foreach (KeyValuePair<int, int> kv in _towerSkillEffectEntryDic)
            {
                EndlessEntry entry = GameBase.Locator.ConfigManager.GetEndlessEntry(kv.Key);
                if (entry.TowerType == towerType)
                {
                    int skillEffectType = EndlessFunc.TowerEntryConvert(entry.EffectType);
                    int skillChangeValue = entry.EffectValue * kv.Value;
                    resDic[skillEffectType] = skillChangeValue;
                }
            }
            return resDic;
        }

        private void OnTowerAttributeAdd(int towerType, int attributeType, int attributeValue)
        {
            if (!_towerAttributeDic.ContainsKey(towerType))
            {
                _towerAttributeDic[towerType] = new();
            }
            if (!_towerAttributeDic[towerType].TryAdd(attributeType, attributeValue))
            {
                _towerAttributeDic[towerType][attributeType] += attributeValue;
            }
        }

        /// <summary>
        /// Merges global attributes stored under tower type 0 with the type's own by adding them: a
        /// global 500 and a type-specific 300 for the same attribute give 800. The result is a new
        /// dictionary, so callers may change it.
        /// </summary>
        public Dictionary<int, int> GetTowerAttributeDic(int towerType)
        {
            Dictionary<int, int> res = new();
            if (_towerAttributeDic.ContainsKey(0))
            {
                foreach (var kv in _towerAttributeDic[0])
                {
                    res[kv.Key] = kv.Value;
                }
            }
            if (_towerAttributeDic.ContainsKey(towerType))
            {
                foreach (var kv in _towerAttributeDic[towerType])
                {
                    if (res.ContainsKey(kv.Key))
                    {
                        res[kv.Key] += kv.Value;
                    }
                    else
                    {
                        res[kv.Key] = kv.Value;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Lists only tower types with at least one build charge left.
        /// </summary>
        public List<int> GetEnableBuildTowerIdList()
        {
            List<int> resList = new();
            foreach (KeyValuePair<int, int> kv in _towerBuildCountDic)
            {
                if (kv.Value > 0)
                {
                    resList.Add(kv.Key);
                }
            }
            return resList;
        }

        /// <summary>
        /// Elapsed fraction of the current wave: with _waveDurationTime 31, _nextWaveTime 33 clamps
        /// to 0 elapsed and _nextWaveTime 10 gives 21/31. A zero duration returns 0 so there is no
        /// division by zero.
        /// </summary>
        public float GetEndlessWaveTimeRate()
        {
            int curTime = _waveDurationTime - _nextWaveTime;
            curTime = Mathf.Clamp(curTime, 0, _waveDurationTime);
            if (_waveDurationTime == 0)
            {
                return 0;
            }
            return (float)curTime / _waveDurationTime;
        }

        public string GetEndlessWaveIndex()
        {
            // _waveIndex is advanced when a wave starts, so subtracting 1 shows the wave that most
            // recently began.
            return string.Format("第{0}波", _waveIndex - 1);
        }

        /// <summary>
        /// Rewards come from the last finished wave's config; a missing config gives an empty list.
        /// </summary>
        public override List<TypeItemValue> GetWaveRewards()
        {
            List<TypeItemValue> rewards = new();
            EndlessWave config = GameBase.Locator.ConfigManager.GetEndlessWave(_lastWaveIndex);
            if (config is not null)
            {
                foreach (var item in config.Rewards)
                {
                    TypeItemValue.Add(rewards, item);
                }
            }
            return rewards;
        }

        /// <summary>
        /// Before any wave has started there is no wave agent, and null is returned.
        /// </summary>
        public override Dictionary<int, float> GetDamageTypeRateDic()
        {
            if (_curWaveAgent is null)
            {
                return default;
            }
            return _curWaveAgent.GetDamageTypeRateDic();
        }

        public override float GetDamageTypeRate(int damageType)
        {
            if (_curWaveAgent is null)
            {
                return 1;
            }
            return _curWaveAgent.GetDamageTypeRate(damageType);
        }

        /// <summary>
        /// Points the shared revive data at the current save and sets its core HP to 10000, full HP
        /// on the permyriad scale used by SaveData.
        /// </summary>
        private void SaveReviveData()
        {
            EndlessFunc.ReviveData = GameBase.Locator.DataManager.EndlessSaveData;
            EndlessFunc.ReviveData.CoreHp = 10000;
        }

        private void AddListeners()
        {
            _eventGroup.AddListener<EndlessRemoveTowerEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// 接收事件
        /// </summary>
        /// <param name="message">消息</param>
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is EndlessRemoveTowerEvent evt)
            {
                OnRemoveTower(evt.TowerType);
            }
        }

        /// <summary>
        /// Finds the first config entry that builds the given tower type, or 0 when none does.
        /// </summary>
        private int GetTowerBuildEntryId(int towerType)
        {
            List<EndlessEntry> entryList = GameBase.Locator.ConfigManager.GetAllEndlessEntry();
            foreach (EndlessEntry entry in entryList)
            {
                if (entry.EffectType == (int)ENDLESS_ENTRY_TYPE.Tower && entry.EffectValue == towerType)
                {
                    return entry.EntryId;
                }
            }
            return 0;
        }

        /// <summary>
        /// When a tower is removed, its build entry can be drawn again, and locking the type takes
        /// that type's specific entries back out of the pool.
        /// </summary>
        private void OnRemoveTower(int towerType)
        {
            _entryPool.AddBack(GetTowerBuildEntryId(towerType));
            _entryPool.LockTowerType(towerType);
        }
    }
}
