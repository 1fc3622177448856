/*
 * Loads the generated config tables from the "ConfigPackage" raw-file package as JSON and exposes
 * typed lookups over them. Init must run before any other member, because every getter reads
 * _tables. Most getters pass straight through to a table's GetOrDefault, Get, Data or DataList.
 * The tower, tower-tech and equip-level getters instead build grouped dictionaries on first use
 * and reuse them on later calls. The two daily-login maxima are read lazily from the last row of
 * their tables and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using cfg;
using GameScripts;
using SimpleJSON;
using YooAsset;

namespace GameBase
{
    public class ConfigManager
    {
        /// <summary>
        /// Assigned only by Init and null until then, so any getter called earlier throws
        /// NullReferenceException.
        /// </summary>
        private Tables _tables;
        /// <summary>
        /// Tower rows grouped by Type, each list sorted by Level ascending; built once by
        /// InitTowerTable and handed out by reference.
        /// </summary>
        private Dictionary<int, List<Tower>> _towerTable;
        /// <summary>
        /// TowerType, then tech Id, then that tech's rows sorted by Level ascending; built once by
        /// InitTowerTechTable.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<TowerTech>>> _towerTechTable;
        /// <summary>
        /// Type, then Level, then row; after InitEquipLevelTable every level from 1 to a type's
        /// highest defined level has an entry.
        /// </summary>
        private Dictionary<int, Dictionary<int, EquipLevel>> _equipLevelTable;

        /// <summary>
        /// Zero means "not computed yet", so if the last row's Id is itself 0 the lookup repeats on
        /// every read.
        /// </summary>
        private int _dailyLoginMax;
        public int DailyLoginMax
        {
            get
            {
                if (_dailyLoginMax == default)
                {
                    // Takes the Id of the last row in table order, which is the largest Id only if
                    // the table is sorted that way; Last throws InvalidOperationException when the
                    // table is empty.
                    var lastData = _tables.TBDailyLogin.DataList.Last();
                    _dailyLoginMax = lastData.Id;
                }
                return _dailyLoginMax;
            }
        }

        private int _dailyLoginCumulativeMax;
        public int DailyLoginCumulativeMax
        {
            get
            {
                if (_dailyLoginCumulativeMax == default)
                {
                    // Same lazy pattern as DailyLoginMax, but caches the last row's Count rather
                    // than its Id, with the same zero sentinel and empty-table exception.
                    var lastData = _tables.TBDailyLoginCumulative.DataList.Last();
                    _dailyLoginCumulativeMax = lastData.Count;
                }
                return _dailyLoginCumulativeMax;
            }
        }

        public void Init()
        {
            // LoadJson is handed to Tables as its file loader.
            _tables = new Tables(LoadJson);
        }

        private static JSONNode LoadJson(string file)
        {
            // Reads the raw file synchronously, with a null name turned into an empty string
            // before the call.
            RawFileHandle handle = YooAssets.GetPackage("ConfigPackage").LoadRawFileSync(file ?? "");
            // Decodes the whole byte array as UTF-8 and parses it with SimpleJSON.
            return JSON.Parse(Encoding.UTF8.GetString(handle.GetRawFileData()));
        }

        public GlobalConfig GetGlobalConfig()
        {
            return _tables.TBGlobal.Data;
        }

        #region Tower
        
        /// <summary>
        /// Builds the cache only on the first call; later calls see the non-null field and return
        /// at once.
        /// </summary>
        private void InitTowerTable()
        {
            if (_towerTable != null)
            {
                return;
            }
            _towerTable = new Dictionary<int, List<Tower>>();
            foreach (var data in _tables.TBTower.DataList)
            {
                if (!_towerTable.ContainsKey(data.Type))
                {
                    _towerTable[data.Type] = new List<Tower>();
                }
                _towerTable[data.Type].Add(data);
            }

            foreach (var levelList in _towerTable.Values)
            {
                // Sorting lets GetTower find a level by its position in the list.
                levelList.Sort((a, b) => a.Level.CompareTo(b.Level));
            }
        }

        /// <summary>
        /// Level is turned into a zero-based position, e.g. level 1 reads index 0, the lowest-Level
        /// row, so a type's levels must run 1, 2, 3… without gaps for the result to match its
        /// Level. An out-of-range level returns null, but an unknown towerType throws
        /// KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public Tower GetTower(int towerType, int level)
        {
            InitTowerTable();
            var levelList = _towerTable[towerType];
            var levelIndex = level - 1;
            if (levelIndex < 0 || levelIndex >= levelList.Count)
            {
                return null;
            }
            return levelList[levelIndex];
        }

        /// <summary>
        /// Returns the cached list itself, so edits by the caller change what later GetTower calls
        /// see; an unknown type throws KeyNotFoundException.
        /// </summary>
        public List<Tower> GetTowerLevelList(int towerType)
        {
            InitTowerTable();
            return _towerTable[towerType];
        }

        public Dictionary<int, List<Tower>> GetTowerList()
        {
            InitTowerTable();
            return _towerTable;
        }

        public Foundation GetFoundation(int index)
        {
            return _tables.TBFoundation.GetOrDefault(index);
        }

        #endregion

        public Item GetItem(int type, int index)
        {
            // Item rows are keyed by the pair of type and index, looked up through TBItem.Get.
            return _tables.TBItem.Get(type, index);
        }

        #region Stage

        public Stage GetStage(int stageId)
        {
            return _tables.TBStage.GetOrDefault(stageId);
        }

        public List<Wave> GetWaveList(int stageId)
        {
            // FindAll returns a new list, so the sort below does not reorder the table; a stage
            // with no waves gives an empty list.
            var list = _tables.TBWave.DataList.FindAll(wave => wave.StageId == stageId);
            list.Sort((a, b) => a.Index.CompareTo(b.Index));
            return list;
        }

        public Monster GetMonster(int monsterId)
        {
            return _tables.TBMonster.GetOrDefault(monsterId);
        }
        
        public List<Monster> GetMonsterBossList()
        {
            // Compares the row's int Type against the BOSS enum value cast to int; a new list is
            // built on every call.
            return _tables.TBMonster.DataList.FindAll(data => data.Type == (int)GameScripts.Enum.MONSTER_TYPE.BOSS);
        }
        
        public MonsterSkill GetMonsterSkill(int skillId)
        {
            return _tables.TBMonsterSkill.GetOrDefault(skillId);
        }

        public MonsterData GetMonsterData(int level)
        {
            return _tables.TBMonsterData.GetOrDefault(level);
        }

        #endregion

        public PlayerLevel GetPlayerLevel(int level)
        {
            return _tables.TBPlayerLevel.GetOrDefault(level);
        }

        #region CoreTech

        public int GetCoreTechCount()
        {
            // Counts the entries in the table's DataMap, not its DataList.
            return _tables.TBCoreTech.DataMap.Count;
        }

        public CoreTech GetCoreTech(int techId)
        {
            return _tables.TBCoreTech.GetOrDefault(techId);
        }

        #endregion

        #region TowerTech
        
        /// <summary>
        /// Same lazy two-level grouping as InitTowerTable; rows that share a TowerType and Id
        /// become the levels of one tech, each list sorted by Level ascending.
        /// </summary>
        private void InitTowerTechTable()
        {
            if (_towerTechTable != null)
            {
                return;
            }
            _towerTechTable = new Dictionary<int, Dictionary<int, List<TowerTech>>>();
            foreach (var data in _tables.TBTowerTech.DataList)
            {
                if (!_towerTechTable.ContainsKey(data.TowerType))
                {
                    _towerTechTable[data.TowerType] = new Dictionary<int, List<TowerTech>>();
                }
                if (!_towerTechTable[data.TowerType].ContainsKey(data.Id))
                {
                    _towerTechTable[data.TowerType][data.Id] = new List<TowerTech>();
                }
                _towerTechTable[data.TowerType][data.Id].Add(data);
            }

            foreach (var techTable in _towerTechTable.Values)
            {
                foreach (var levelList in techTable.Values)
                {
                    levelList.Sort((a, b) => a.Level.CompareTo(b.Level));
                }
            }
        }

        public Dictionary<int, Dictionary<int, List<TowerTech>>> GetTowerTechTable()
        {
            InitTowerTechTable();
            return _towerTechTable;
        }
        
        public Dictionary<int, List<TowerTech>> GetTowerTechList(int towerType)
        {
            InitTowerTechTable();
            // Unlike the tower getters, an unknown type gives null rather than an exception.
            return _towerTechTable.GetValueOrDefault(towerType);
        }

        public List<TowerTech> GetTowerTechLevelList(int towerType, int id)
        {
            InitTowerTechTable();
            // The null-conditional makes a missing type or a missing id both come back as null.
            return GetTowerTechList(towerType)?.GetValueOrDefault(id);
        }
        
        public int GetTowerTechMaxLevel(int towerType, int id)
        {
            var levels = GetTowerTechLevelList(towerType, id);
            // The maximum level is the number of rows for that tech, e.g. 5 rows gives 5; an
            // unknown tech gives 0.
            return levels?.Count ?? 0;
        }
        
        public TowerTech GetTowerTech(int towerType, int id, int level)
        {
            InitTowerTechTable();
            // Converts to a zero-based position, e.g. level 3 reads index 2; a missing tech, or a
            // level below 1 or above the row count, returns null.
            level--;
            var levelList = GetTowerTechLevelList(towerType, id);
            if (levelList == null || level >= levelList.Count || level < 0)
            {
                return null;
            }
            return levelList[level];
        }

        #endregion

        #region Equip

        public Equip GetEquip(int equipId)
        {
            return _tables.TBEquip.GetOrDefault(equipId);
        }

        /// <summary>
        /// Builds the table on first use; an unknown type, or a level above that type's highest
        /// defined level, returns null.
        /// </summary>
        public EquipLevel GetEquipLevel(int type, int level)
        {
            InitEquipLevelTable();
            if (!_equipLevelTable.ContainsKey(type))
            {
                return null;
            }
            return _equipLevelTable[type].GetValueOrDefault(level);
        }

        public void InitEquipLevelTable()
        {
            if  (_equipLevelTable != null)
            {
                return;
            }
            _equipLevelTable = new Dictionary<int, Dictionary<int, EquipLevel>>();
            // Sorts TBEquipLevel.DataList itself by Type and then Level before grouping the rows.
            _tables.TBEquipLevel.DataList.Sort((a, b) =>
            {
                if (a.Type != b.Type)
                {
                    return a.Type.CompareTo(b.Type);
                }
                return a.Level.CompareTo(b.Level);
            });
            foreach (var data in _tables.TBEquipLevel.DataList)
            {
                if (!_equipLevelTable.ContainsKey(data.Type))
                {
                    _equipLevelTable[data.Type] = new Dictionary<int, EquipLevel>();
                }
                // A row whose Type and Level repeat an earlier one overwrites it.
                _equipLevelTable[data.Type][data.Level] = data;
            }
            foreach (var levelTable in _equipLevelTable.Values)
            {
                // Takes a snapshot of the defined entries, because the loop below adds the gap
                // levels into the same dictionary.
                var keys = levelTable.ToList();
                keys.Sort((a, b) => a.Key.CompareTo(b.Key));
                var maxLevel = keys.Last().Key;
                var index = 0;
                // Fills every level from 1 to the highest one, mapping each to the row of the
                // smallest defined Level at or above it. With defined levels 1, 5 and 10: level 1
                // gets row 1, levels 2 to 5 get row 5, and levels 6 to 10 get row 10.
                for (var i = 1; i <= maxLevel; i++)
                {
                    // The index moves forward at most one step per level, which is enough because
                    // the defined levels are distinct and sorted.
                    if (i > keys[index].Value.Level)
                    {
                        index++;
                    }
                    levelTable[i] = keys[index].Value;
                }
            }
        }

        #endregion
        
        #region Task

        public List<DailyTask> GetDailyTaskList()
        {
            var list = new List<DailyTask>();
            foreach (var data in _tables.TBDailyTask.DataList)
            {
                // Each task's unlock state is checked by TaskFunc, and a new list is built on
                // every call.
                if (GameScripts.GameFunc.TaskFunc.GetIsDailyTaskUnlock(data.Id))
                {
                    list.Add(data);
                }
            }
            return list;
        }

        public DailyTask GetDailyTask(int taskId)
        {
            return _tables.TBDailyTask.GetOrDefault(taskId);
        }

        #endregion

        #region DailyLogin
        
        public DailyLogin GetDailyLogin(int day)
        {
            return _tables.TBDailyLogin.GetOrDefault(day);
        }

        public int GetDailyLoginNewRoundDayLoginId()
        {
            // Sorts a copy so the table's own order is left alone.
            var list = new List<DailyLogin>(_tables.TBDailyLogin.DataList);
            list.Sort((a, b) =>
            {
                if (a.Round == b.Round)
                {
                    // Within one Round, Day is sorted descending, so after the ascending Round
                    // order the last element is the lowest Day of the highest Round. For example,
                    // with rounds 1 and 2 of days 1 to 7, it picks round 2, day 1. An empty table
                    // makes Last throw.
                    return -1 * a.Day.CompareTo(b.Day);
                }
                return a.Round.CompareTo(b.Round);
            });
            var data = list.Last();
            return data.Id;
        }

        public List<DailyLogin> GetDailyLoginListByRound(int round)
        {
            // Builds a new list of that round's rows, sorted by Day ascending.
            var list = _tables.TBDailyLogin.DataList.FindAll(d => d.Round == round);
            list.Sort((a, b) =>
            {
                return a.Day.CompareTo(b.Day);
            });
            return list;
        }
        
        public DailyLoginCumulative GetDailyLoginCumulative(int id)
        {
            return _tables.TBDailyLoginCumulative.GetOrDefault(id);
        }
        
        public List<DailyLoginCumulative> GetDailyLoginCumulativeList()
        {
            // Returns the table's DataList without a copy made here.
            return _tables.TBDailyLoginCumulative.DataList;
        }
        
        #endregion

        #region Achievement

        public List<Achievement> GetAchievementList()
        {
            return _tables.TBAchievement.DataList;
        }
        
        public Achievement GetAchievement(int id)
        {
            return _tables.TBAchievement.GetOrDefault(id);
        }

        #endregion

        #region Gallery

        public List<Gallery> GetGalleryList()
        {
            return _tables.TBGallery.DataList;
        }

        public Gallery GetGallery(int id)
        {
            return _tables.TBGallery.GetOrDefault(id);
        }
        
        #endregion
        
        #region Treasure
        
        public TreasureBase GetTreasureBase()
        {
            return _tables.TBTreasureBase.Data;
        }

        public List<TreasureReward> GetTreasureRewardList()
        {
            return _tables.TBTreasureReward.DataList;
        }

        public TreasureReward GetTreasureReward(int id)
        {
            return _tables.TBTreasureReward.GetOrDefault(id);
        }
        public TreasureCollection GetTreasureCollection(int id)
        {
            return _tables.TBTreasureCollection.GetOrDefault(id);
        }

        public List<TreasureCollection> GetTreasureCollectionList()
        {
            return _tables.TBTreasureCollection.DataList;
        }
        #endregion

        #region Pack

        public Package GetPackage(int id)
        {
            return _tables.TBPackage.GetOrDefault(id);
        }
        #endregion

        public FuncOpen GetFuncOpen(int funcId)
        {
            return _tables.TBFuncOpen.GetOrDefault(funcId);
        }
        
        #region Shop
        public ShopItem GetShopItem(int shopItemId)
        {
            return _tables.TBShop.GetOrDefault(shopItemId);
        }
        
        public List<ShopItem> GetShopItemList()
        {
            return _tables.TBShop.DataList;
        }
        #endregion

        #region JiJiang
        public EquipEntry GetEquipEntry(int entryId)
        {
            return _tables.TBEquipEntry.GetOrDefault(entryId);
        }
        
        public List<EquipEntry> GetEquipEntryList(int libId)
        {
            return _tables.TBEquipEntry.DataList.FindAll(entry => entry.LibId == libId);
        }
        
        public EquipRefine GetEquipRefine(int lockCount)
        {
            return _tables.TBEquipRefine.GetOrDefault(lockCount);
        }
        #endregion
        
        #region Bond

        public List<int> GetTreasureBondIdList()
        {
            // TreasureBond rows are looked up by id and level, so one Id can appear on several
            // rows; Distinct keeps each Id once.
            return _tables.TBTreasureBond.DataList.Select(bond => bond.Id).Distinct().ToList();
        }
        public TreasureBond GetTreasureBond(int id, int level)
        {
            return _tables.TBTreasureBond.Get(id, level);
        }
        #endregion
        
        #region EndlessWave

        public EndlessWave GetEndlessWave(int waveIndex)
        {
            // Scans in table order and returns the first row whose WaveSpan range contains
            // waveIndex, so where spans overlap the earlier row wins. WaveSpan must hold at least
            // two values: a minimum and a maximum, where -1 means no upper bound. With spans
            // [1,10] and [11,-1], wave 25 matches the second row.
            foreach (var entry in _tables.TBEndlessWave.DataList)
            {
                var min = entry.WaveSpan[0];
                var max = entry.WaveSpan[1];
                if (waveIndex >= min)
                {
                    if (max == -1 || waveIndex <= max)
                    {
                        return entry;
                    }
                }
            }
            return null; // 如果没有找到对应的轮次
        }
        public List<EndlessEntry> GetEndlessEntryList(int libId)
        {
            return _tables.TBEndlessEntry.DataList.FindAll(entry => entry.LibId == libId);
        }
        public EndlessEntry GetEndlessEntry(int entryId)
        {
            return _tables.TBEndlessEntry.GetOrDefault(entryId);
        }

        public List<EndlessEntry> GetAllEndlessEntry()
        {
            return _tables.TBEndlessEntry.DataList;
        }

        public int GetEndlessEntryLibRate(int libId)
        {
            // Reads Rate straight from the GetOrDefault result.
            return _tables.TBEndlessEntryLib.GetOrDefault(libId).Rate;
        }

        public EndlessBase GetEndlessBase()
        {
            return _tables.TBEndlessBase.Data;
        }
        #endregion

        #region Adv
        public AdvEntry GetAdvEntry(int entryId)
        {
            return _tables.TBAdvEntry.GetOrDefault(entryId);
        }
        
        public List<AdvEntry> GetAdvEntryList()
        {
            return _tables.TBAdvEntry.DataList;
        }
        #endregion

        #region Gift
        public GiftEntry GetGiftEntry(string key)
        {
            // Gift rows are keyed by string rather than by int id.
            return _tables.TBGift.GetOrDefault(key);
        }
        #endregion
    }
}
