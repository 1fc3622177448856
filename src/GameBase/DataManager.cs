/*
 * Holds the player's whole game state in memory, fills it once from Locator.DataSaveManager in
 * Init, and applies gameplay changes to it through the *Operation methods. A typical operation
 * validates against config from Locator.ConfigManager, charges items through PayItemOperation,
 * changes the in-memory data, asks DataSaveManager to persist the affected category, and then
 * raises a GameEventDefine event, a notice or a red-dot refresh. Rewards of any kind go through
 * GainItemOperation, which expands random packages and then routes each entry to normal items,
 * treasure collections or equipment; Exp items also drive player level-ups, which grant more
 * rewards. Daily counters are reset on demand: their readers and writers first compare a stored
 * Unix timestamp's date with DateTime.Today and clear the data when the day has changed. The
 * *SaveDataList properties rebuild serialisable lists from the dictionaries for DataSaveManager to
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameScripts;
using GameScripts.DataModel;
using GameScripts.EventDefines;
using GameScripts.GameData;
using GameScripts.GameFunc;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Several methods reach this manager again through Locator.DataManager instead of this, so
    /// those calls act on whichever instance the locator returns.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Counts of value items keyed by VALUE_ITEM_TYPE. Config item ids are cast straight to
        /// this enum, so an id and its enum value must match. InitItemData fills it,
        /// GainNormalItemOperation raises it, PayItemOperation lowers it, and a missing key reads
        /// as 0 through GetItemValueCount.
        /// </summary>
        private Dictionary<GameScripts.Enum.VALUE_ITEM_TYPE, int> _valueItemDic =
            new Dictionary<GameScripts.Enum.VALUE_ITEM_TYPE, int>();

        /// <summary>
        /// Every known plot by index. PlotData's State and TowerGuid are assigned through the
        /// indexer, so it has to be a reference type. A plot in TOWER state holds the guid of its
        /// tower in _towerDataDic, and that tower's Plot points back to the same index.
        /// </summary>
        private Dictionary<int, PlotData> _plotDataDic = new Dictionary<int, PlotData>();
        /// <summary>
        /// Main-mode towers keyed by the guid from GameUtils.GenerateUniqueCode; towers of an
        /// endless run live in _endlessSaveData instead.
        /// </summary>
        private Dictionary<string, TowerData> _towerDataDic = new Dictionary<string, TowerData>();

        /// <summary>
        /// Saved progress per stage index. Stages never played have no entry, and GetStageSaveData
        /// returns a new StageSaveData for them without storing it.
        /// </summary>
        private Dictionary<int, StageSaveData> _stageSaveDataDic =
            new Dictionary<int, StageSaveData>();

        /// <summary>
        /// Unlocked core techs by tech id. Entries are only ever added, so the largest key is taken
        /// as the current tech by GetCurTechId and GetNextTechId.
        /// </summary>
        private Dictionary<int, CoreTechSaveData> _coreTechSaveDataDic =
            new Dictionary<int, CoreTechSaveData>();

        /// <summary>
        /// Owned equipment by guid; equipped or not, every owned piece is here, and which tower
        /// wears it is tracked separately in EquipMapSaveData.
        /// </summary>
        private Dictionary<string, EquipSaveData> _equipSaveDataDic =
            new Dictionary<string, EquipSaveData>();

        /// <summary>
        /// Current shop offers by shop item id; ShopItemListRefreshOperation replaces the whole
        /// dictionary.
        /// </summary>
        private Dictionary<int, ShopItemSaveData> _shopItemSaveDataDic =
            new Dictionary<int, ShopItemSaveData>();

        /// <summary>
        /// Tower tech levels keyed by the (tower type, tech id) pair; a pair with no entry is
        /// treated as level 0 by GetTowerTechLevel.
        /// </summary>
        private Dictionary<(int, int), TowerTechSaveData> _towerTechSaveDataDic =
            new Dictionary<(int, int), TowerTechSaveData>();
        
        /// <summary>
        /// Raw saved level. Level reports a raw 0 as 1, while PlayerSaveData writes the raw value
        /// back, so a 0 survives saving until the first level-up.
        /// </summary>
        private int _playerLevel;
        /// <summary>
        /// Cumulative experience. GainPlayerExpOperation only adds to it and compares the total
        /// with each level's Exp threshold; a level-up does not subtract anything.
        /// </summary>
        private int _playerExp;
        public int Level => _playerLevel == 0 ? 1 : _playerLevel;
        public int PlayerExp => _playerExp;
        /// <summary>
        /// These save objects are taken from DataSaveManager in Init and then changed in place
        /// through their dictionaries. Methods below use them without null checks, so Init has to
        /// run before any of them.
        /// </summary>
        private EquipMapSaveData _equipMapSaveData;
        private TimestampSaveData _timestampSaveData;
        private CommonValueSaveData _commonValueSaveData;
        private DailyTaskSaveData _dailyTaskSaveData;
        private DailyRefreshSaveData _dailyRefreshSaveData;
        private DailyLoginSaveData _dailyLoginSaveData;
        private AchievementSaveData _achievementSaveData;
        private GallerySaveData _gallerySaveData;
        private TreasureSaveData _treasureSaveData;
        private EndlessSaveData _endlessSaveData;
        private AdvWatchSaveData _advWatchSaveData;
        private GiftSaveData _giftSaveData;
        public Dictionary<GameScripts.Enum.VALUE_ITEM_TYPE, int> ValueItemDic => _valueItemDic;
        /// <summary>
        /// Built anew on each read from the raw fields, so the saved level is _playerLevel as
        /// stored, not the clamped Level.
        /// </summary>
        public PlayerSaveData PlayerSaveData => new PlayerSaveData(_playerLevel, _playerExp);
        public EquipMapSaveData EquipMapSaveData => _equipMapSaveData;
        public TimestampSaveData TimestampSaveData => _timestampSaveData;
        public CommonValueSaveData CommonValueSaveData => _commonValueSaveData;
        public DailyTaskSaveData DailyTaskSaveData => _dailyTaskSaveData;
        public DailyRefreshSaveData DailyRefreshSaveData => _dailyRefreshSaveData;
        public AdvWatchSaveData AdvWatchSaveData => _advWatchSaveData;
        public DailyLoginSaveData DailyLoginSaveData => _dailyLoginSaveData;
        public AchievementSaveData AchievementSaveData => _achievementSaveData;
        public GallerySaveData GallerySaveData => _gallerySaveData;
        public TreasureSaveData TreasureSaveData => _treasureSaveData;
        public EndlessSaveData EndlessSaveData => _endlessSaveData;
        public GiftSaveData GiftSaveData => _giftSaveData;

        public List<PlotSaveData> PlotSaveDataList
        {
            get
            {
                // Rebuilt on every read. Only index and state are saved; InitPlotData recovers
                // each plot's coordinates from CodeConfig.PlotPositions, and InitTowerData
                // restores the tower links.
                var list = new List<PlotSaveData>();
                foreach (var plotData in _plotDataDic.Values)
                {
                    list.Add(new PlotSaveData(plotData.Index, (int)plotData.State));
                }

                return list;
            }
        }

        public List<TowerSaveData> TowerSaveDataList
        {
            get
            {
                // Each entry keeps guid, type id, level and plot index; that is all InitTowerData
                // needs to rebuild the tower and mark its plot TOWER again.
                var list = new List<TowerSaveData>();
                foreach (var towerData in _towerDataDic.Values)
                {
                    list.Add(new TowerSaveData(towerData.Guid, towerData.Id, towerData.Level,
                        towerData.Plot));
                }

                return list;
            }
        }

        public List<ItemSaveData> ItemSaveDataList
        {
            get
            {
                // Casts each enum key back to its int item id, the form InitItemData casts again
                // on load.
                var list = new List<ItemSaveData>();
                foreach (var kvp in _valueItemDic)
                {
                    list.Add(new ItemSaveData((int)kvp.Key, kvp.Value));
                }

                return list;
            }
        }

        /// <summary>
        /// These lists copy the dictionary values into new lists, so adding to or removing from a
        /// returned list does not touch the dictionaries.
        /// </summary>
        public List<CoreTechSaveData> CoreTechSaveDataList => new List<CoreTechSaveData>(_coreTechSaveDataDic.Values);

        public List<TowerTechSaveData> TowerTechSaveDataList =>
            new List<TowerTechSaveData>(_towerTechSaveDataDic.Values);

        public List<StageSaveData> StageSaveDataList => new List<StageSaveData>(_stageSaveDataDic.Values);
        public List<EquipSaveData> EquipSaveDataList => new List<EquipSaveData>(_equipSaveDataDic.Values);

        public List<ShopItemSaveData> ShopItemSaveDataList => new List<ShopItemSaveData>(_shopItemSaveDataDic.Values);
        
        public void Init()
        {
            // InitPlotData must run before InitTowerData, because InitTowerData writes TOWER state
            // into the plots that InitPlotData created. The save objects must be loaded before any
            // operation runs, and RedDotManager.OnDataInit comes last so red dots are computed
            // from fully loaded data.
            InitStageData();
            InitPlayerData();
            InitEquipMapSaveData();
            InitTimestampSaveData();
            InitCommonValueSaveData();
            InitDailyTaskSaveData();
            InitDailyRefreshSaveData();
            InitAdvWatchSaveData();
            InitGiftSaveData();
            InitPlotData();
            InitTowerData();
            InitItemData();
            InitCoreTechData();
            InitTowerTechData();
            InitEquipData();
            InitDailyLoginSaveData();
            InitAchievementSaveData();
            InitGallerySaveData();
            InitTreasureSaveData();
            InitEndlessSaveData();
            InitShopSaveData();
            Locator.RedDotManager.OnDataInit();
        }

        private void InitTowerTechData()
        {
            var list = Locator.DataSaveManager.TowerTechSaveDataList;
            foreach (var item in list)
            {
                // Loading uses the indexer rather than Add, so a repeated (type, tech) pair in the
                // save overwrites the earlier entry instead of throwing; the other Init loops
                // below behave the same way for their keys.
                _towerTechSaveDataDic[(item.TowerType, item.TechId)] = item;
            }
        }

        private void InitEquipData()
        {
            var list = Locator.DataSaveManager.EquipSaveDataList;
            foreach (var item in list)
            {
                _equipSaveDataDic[item.Guid] = item;
            }
        }

        private void InitCoreTechData()
        {
            var list = Locator.DataSaveManager.CoreTechSaveDataList;
            foreach (var item in list)
            {
                _coreTechSaveDataDic[item.TechId] = item;
            }
        }

        private void InitStageData()
        {
            var list = Locator.DataSaveManager.StageSaveDataList;
            foreach (var item in list)
            {
                _stageSaveDataDic[item.StageIndex] = item;
            }
        }

        private void InitPlayerData()
        {
            var playerSaveData = Locator.DataSaveManager.PlayerSaveData;
            // Copies the raw level, which may be 0; Level turns that into 1 when it is read.
            _playerLevel = playerSaveData.Level;
            _playerExp = playerSaveData.Exp;
        }

        private void InitEquipMapSaveData()
        {
            _equipMapSaveData = Locator.DataSaveManager.EquipMapSaveData;
        }

        private void InitTimestampSaveData()
        {
            _timestampSaveData = Locator.DataSaveManager.TimestampSaveData;
        }

        private void InitCommonValueSaveData()
        {
            _commonValueSaveData = Locator.DataSaveManager.CommonValueSaveData;
        }

        private void InitDailyTaskSaveData()
        {
            _dailyTaskSaveData = Locator.DataSaveManager.DailyTaskSaveData;
        }

        private void InitDailyRefreshSaveData()
        {
            _dailyRefreshSaveData = Locator.DataSaveManager.DailyRefreshSaveData;
        }

        private void InitAdvWatchSaveData()
        {
            _advWatchSaveData = Locator.DataSaveManager.AdvWatchSaveData;
        }

        private void InitGiftSaveData()
        {
            _giftSaveData = Locator.DataSaveManager.GiftSaveData;
        }

        private void InitDailyLoginSaveData()
        {
            _dailyLoginSaveData = Locator.DataSaveManager.DailyLoginSaveData;
        }

        private void InitAchievementSaveData()
        {
            _achievementSaveData = Locator.DataSaveManager.AchievementSaveData;
        }

        private void InitGallerySaveData()
        {
            _gallerySaveData = Locator.DataSaveManager.GallerySaveData;
        }

        private void InitTreasureSaveData()
        {
            _treasureSaveData = Locator.DataSaveManager.TreasureSaveData;
        }

        private void InitEndlessSaveData()
        {
            _endlessSaveData = Locator.DataSaveManager.EndlessSaveData;
        }

        private void InitPlotData()
        {
            var plotSaveDataList = Locator.DataSaveManager.PlotSaveDataList;
            // An empty saved plot list means a new game, so every configured position is created
            // EMPTY. Otherwise only the saved indexes are created, each taking its coordinates
            // from CodeConfig.PlotPositions, so a saved index must still exist in that table.
            if (plotSaveDataList.Count == 0)
            {
                foreach (var kvp in CodeConfig.PlotPositions)
                {
                    _plotDataDic[kvp.Key] = new PlotData(kvp.Key, kvp.Value.x, kvp.Value.y,
                        GameScripts.Enum.PLOT_STATE.EMPTY);
                }
            }
            else
            {
                foreach (var plotSaveData in plotSaveDataList)
                {
                    Vector2Int vector2Int = CodeConfig.PlotPositions[plotSaveData.Index];
                    _plotDataDic[plotSaveData.Index] = new PlotData(plotSaveData.Index,
                        vector2Int.x, vector2Int.y, (GameScripts.Enum.PLOT_STATE)plotSaveData.State);
                }
            }
        }

        private void InitTowerData()
        {
            var towerSaveDataList = Locator.DataSaveManager.TowerSaveDataList;
            foreach (var towerData in towerSaveDataList)
            {
                _towerDataDic[towerData.Guid] =
                    new TowerData(towerData.Guid, towerData.Type, towerData.Level, towerData.PlotId);
                // Writing through the plot indexer requires InitPlotData to have created the
                // tower's plot. The plot's saved state is overwritten with TOWER and linked back
                // to the tower guid, so tower data wins over the plot's own saved state.
                _plotDataDic[towerData.PlotId].State = GameScripts.Enum.PLOT_STATE.TOWER;
                _plotDataDic[towerData.PlotId].TowerGuid = towerData.Guid;
            }
        }

        private void InitItemData()
        {
            var itemSaveDataList = Locator.DataSaveManager.ItemSaveDataList;
            // With no saved items, the starting inventory comes from the global config's
            // DefaultItemList. Once any item has been saved, the defaults are not applied again.
            if (itemSaveDataList.Count == 0)
            {
                var globalConfig = Locator.ConfigManager.GetGlobalConfig();
                globalConfig.DefaultItemList.ForEach(item =>
                {
                    _valueItemDic[(GameScripts.Enum.VALUE_ITEM_TYPE)item.ItemId] = item.Count;
                });
            }
            else
            {
                foreach (var itemSaveData in itemSaveDataList)
                {
                    _valueItemDic[(GameScripts.Enum.VALUE_ITEM_TYPE)itemSaveData.Id] = itemSaveData.Count;
                }
            }
        }

        private void InitShopSaveData()
        {
            // Loads the offers saved at the last refresh; GetShopItemSaveDataList decides later
            // whether they are stale.
            var shopItemList = Locator.DataSaveManager.ShopItemSaveDataList;
            foreach (var item in shopItemList)
            {
                _shopItemSaveDataDic[item.Id] = item;
            }
        }

        public List<TowerData> GetTowerDataList()
        {
            // Returns a new list, so callers can sort or filter it, but the TowerData objects in
            // it are the ones stored in the dictionary.
            return new List<TowerData>(_towerDataDic.Values);
        }

        public StageSaveData GetStageSaveData(int stageIndex)
        {
            // An unplayed stage gets a new StageSaveData that is not stored; a caller that changes
            // it must write it back, as PickStageRewardOperation does.
            if (_stageSaveDataDic.ContainsKey(stageIndex))
            {
                return _stageSaveDataDic[stageIndex];
            }

            else
            {
                return new StageSaveData(stageIndex);
            }
        }

        public (bool, cfg.TypeItemValue) CheckItemEnough(List<cfg.TypeItemValue> itemValueList)
        {
            // Checks entries in list order and reports the first one whose held count is below the
            // required Count; an empty list yields (true, null).
            foreach (cfg.TypeItemValue item in itemValueList)
            {
                if (GetItemValueCount(item.ItemId) < item.Count)
                {
                    return (false, item);
                }
            }

            return (true, null);
        }

        public int GetItemValueCount(int itemId)
        {
            // The id is cast to VALUE_ITEM_TYPE without checking the enum. An id with no entry
            // yields 0, so "not owned" and "owned zero" look the same.
            GameScripts.Enum.VALUE_ITEM_TYPE itemType = (GameScripts.Enum.VALUE_ITEM_TYPE)itemId;
            if (!_valueItemDic.ContainsKey(itemType))
            {
                return 0;
            }

            return _valueItemDic[itemType];
        }

        public GameScripts.Enum.PLOT_STATE GetPlotState(int index)
        {
            // A missing plot index is reported as EMPTY rather than failing.
            if (_plotDataDic.ContainsKey(index))
            {
                return _plotDataDic[index].State;
            }
            else
            {
                return GameScripts.Enum.PLOT_STATE.EMPTY;
            }
        }

        public TowerData GetTowerDataByPlot(int plotIndex)
        {
            // Both lookups use the dictionary indexer, so the plot must exist and hold a tower
            // whose guid is in _towerDataDic; endless-run towers are not reachable this way.
            PlotData plotData = _plotDataDic[plotIndex];
            return _towerDataDic[plotData.TowerGuid];
        }

        public TowerData GetTowerData(string towerGuid)
        {
            // Main-mode towers are checked first, then the towers saved for the current endless
            // run. For an endless tower a new TowerData is built on each call, so changing it
            // leaves the endless save untouched. Returns null when neither holds the guid.
            if (_towerDataDic.ContainsKey(towerGuid))
            {
                return _towerDataDic[towerGuid];
            }

            if (_endlessSaveData.TowerSaveDataDic.ContainsKey(towerGuid))
            {
                var towerSaveData = _endlessSaveData.TowerSaveDataDic[towerGuid];
                return new TowerData(towerSaveData.Guid, towerSaveData.Type, towerSaveData.Level,
                    towerSaveData.PlotId);
            }

            return null;
        }

        public int GetFoundationCount()
        {
            // Counts every plot that is not EMPTY, so plots that hold towers count as foundations
            // too. BuildFoundationOperation prices the next foundation from this count.
            int tempCount = 0;
            foreach (var kvp in _plotDataDic)
            {
                if (kvp.Value.State != GameScripts.Enum.PLOT_STATE.EMPTY)
                {
                    tempCount++;
                }
            }

            return tempCount;
        }

        public Dictionary<int, PlotData> GetPlotDataDic()
        {
            // Returns the live dictionary, not a copy, so a caller that changes it changes the
            // game state without any save being triggered.
            return _plotDataDic;
        }

        /// <returns>是否已解锁该科技</returns>
        public int GetCoreTechState(int techId)
        {
            // Returns the stored state number, or 0 when the tech has no entry;
            // UnlockCoreTechOperation treats a nonzero state as unlocked.
            if (_coreTechSaveDataDic.TryGetValue(techId, out var coreTechSaveData))
            {
                return coreTechSaveData.State;
            }

            return 0;
        }

        public int GetCurTechId()
        {
            // Returns the highest tech id unlocked so far, or 0 when none is. For example, keys
            // {1, 2, 3} give 3.
            if (_coreTechSaveDataDic.Count == 0)
            {
                return 0;
            }

            return _coreTechSaveDataDic.Keys.Max();
        }

        public int GetNextTechId()
        {
            // One past the highest unlocked id, or 1 when none is unlocked. With keys {1, 2, 3}
            // this gives 4, which matches the techId - 1 prerequisite in UnlockCoreTechOperation.
            if (_coreTechSaveDataDic.Count == 0)
            {
                return 1;
            }

            return _coreTechSaveDataDic.Keys.Max() + 1;
        }

        public List<TowerTechSaveData> GetTowerTechDataList(int towerType)
        {
            // Scans every tower tech entry and keeps those whose TowerType matches; the result is
            // a new list each call.
            return _towerTechSaveDataDic.Values.Where(data => data.TowerType == towerType).ToList();
        }

        public int GetTowerTechLevel(int towerType, int techId)
        {
            if (_towerTechSaveDataDic.TryGetValue((towerType, techId), out var data))
            {
                return data.Level;
            }

            return 0;
        }

        public List<EquipSaveData> GetAvailableEquipSaveDataList()
        {
            // Keeps only pieces that GetIsEquipEquipped reports as unequipped, which includes
            // pieces absent from EquipTowerMap.
            return _equipSaveDataDic.Values.Where(data => !GetIsEquipEquipped(data.Guid)).ToList();
        }

        public EquipSaveData? GetEquipSaveData(string guid)
        {
            // EquipSaveData is a struct here (the result is a Nullable with HasValue), so a caller
            // gets a copy and must write back any change to the dictionary.
            if (_equipSaveDataDic.TryGetValue(guid, out var data))
            {
                return data;
            }

            return null;
        }

        public EquipData GetEquipData(string guid)
        {
            // Wraps the saved struct in an EquipData, or returns null when the guid is unknown,
            // letting callers test with == null.
            var equipSaveData = GetEquipSaveData(guid);
            if (equipSaveData.HasValue)
            {
                return new EquipData(equipSaveData.Value);
            }

            return null;
        }

        public bool GetIsEquipEquipped(string equipGuid)
        {
            // EquipTowerMap maps an equip guid to a tower type, and 0 means unequipped because
            // UnloadEquipOperation writes 0 instead of removing the key. A missing key and 0
            // therefore both read as not equipped, which is why tower type 0 cannot mark an
            // equipped piece.
            if (!this.EquipMapSaveData.EquipTowerMap.ContainsKey(equipGuid))
            {
                return false;
            }

            return this.EquipMapSaveData.EquipTowerMap[equipGuid] != 0;
        }

        public int GetTowerTypeByEquipGuid(string equipGuid)
        {
            // Returns the tower type that wears the piece, or 0 when it is missing from the map or
            // unequipped.
            if (this.EquipMapSaveData.EquipTowerMap.ContainsKey(equipGuid))
            {
                return this.EquipMapSaveData.EquipTowerMap[equipGuid];
            }

            return 0;
        }

        public string GetTowerEquipGuid(int towerType, int type)
        {
            // TowerEquipMap maps tower type to (slot type → equip guid). Returns null when the
            // tower, its slot dictionary or the slot is missing; a slot emptied by
            // UnloadEquipOperation holds null and also yields null.
            if (!this.EquipMapSaveData.TowerEquipMap.ContainsKey(towerType))
            {
                return null;
            }

            var towerEquipDic = this.EquipMapSaveData.TowerEquipMap[towerType];
            if (towerEquipDic == null)
            {
                return null;
            }

            if (!towerEquipDic.ContainsKey(type))
            {
                return null;
            }

            return towerEquipDic[type];
        }

        public long GetTimestampValue(int key)
        {
            // Timestamps are stored as strings. long.TryParse leaves value at 0 when the text does
            // not parse, so an unparsable entry and a missing one both read as 0.
            var dic = this.TimestampSaveData.Dic;
            if (dic.ContainsKey(key))
            {
                long.TryParse(dic[key], out var value);
                return value;
            }

            return 0;
        }

        public int GetCommonValue(int key)
        {
            // Missing keys read as 0, which is the starting value for every counter kept here.
            var dic = CommonValueSaveData.Dic;
            if (!dic.ContainsKey(key))
            {
                return 0;
            }

            return dic[key];
        }

        public int GetTodayEnergyPurchaseCount()
        {
            // The purchase counter is never cleared at a day change. It only counts while the last
            // purchase timestamp falls on today's date; otherwise today's count is 0.
            // EnergyBuyCountIncrease builds on this, so the first purchase of a new day stores 1.
            var timestampValue = GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.EnergyBuyTime);
            var time = GameUtils.FromUnixTimestamp(timestampValue);
            var today = DateTime.Today;
            if (time.Date == today.Date)
            {
                return GetCommonValue((int)GameScripts.Enum.COMMON_VALUE_TYPE.EnergyBuyCount);
            }

            return 0;
        }

        public int GetDailyTaskValue(int taskType)
        {
            // The day-change reset runs before the read, so asking on a new day clears yesterday's
            // progress and states before answering.
            ResetDailyTaskOperation();
            var dic = DailyTaskSaveData.Dic;
            if (!dic.ContainsKey(taskType))
            {
                return 0;
            }

            return dic[taskType];
        }

        public int GetDailyTaskState(int taskId)
        {
            // Runs the reset first for the same reason as GetDailyTaskValue; a task with no entry
            // reports state 0.
            ResetDailyTaskOperation();
            var stateDic = DailyTaskSaveData.StateDic;
            if (stateDic.ContainsKey(taskId))
            {
                return stateDic[taskId];
            }

            return 0;
        }

        public int GetDailyRefreshValue(int key)
        {
            // Clears yesterday's refresh flags first when the day has changed, so a new day reads
            // 0 for every key.
            ResetDailyRefreshOperation();
            var dic = DailyRefreshSaveData.Dic;
            if (!dic.ContainsKey(key))
            {
                return 0;
            }

            return dic[key];
        }

        public int GetAdvWatchValue(int key)
        {
            // Watch counts are per day: the reset runs first, so a new day starts every key at 0.
            ResetAdvWatchOperation();
            var dic = AdvWatchSaveData.Dic;
            if (!dic.ContainsKey(key))
            {
                return 0;
            }

            return dic[key];
        }

        public int GetTodayDailyLoginId()
        {
            // If today's reward is already taken, today's id is the stored one; otherwise it is
            // the next. Past DailyLoginMax a new round begins: with a max of 7, a last id of 7 and
            // nothing picked today, 8 exceeds 7 and the config's new-round id is used.
            var lastDailyLoginId = GetLastDailyLoginId();
            int todayLoginId = GetIsTodayLoginRewardPicked() ? lastDailyLoginId : lastDailyLoginId + 1;
            if (todayLoginId > Locator.ConfigManager.DailyLoginMax)
            {
                todayLoginId = Locator.ConfigManager.GetDailyLoginNewRoundDayLoginId();
                Debug.Log("Print DailyLoginNewRoundDayLoginId " + todayLoginId);
            }

            return todayLoginId;
        }

        public int GetLastDailyLoginId()
        {
            // The id of the last day whose reward was claimed, written by DailyLoginOperation and
            // the GM setter.
            return DailyLoginSaveData.LastLoginDay;
        }

        public bool GetIsAchievementLogin()
        {
            // True while the Login timestamp's date is not today, meaning no login has been
            // recorded for today yet.
            var time =
                GameUtils.FromUnixTimestamp(
                    Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.Login));
            var today = DateTime.Today;
            return time.Date != today.Date;
        }

        public bool GetIsTodayLoginRewardPicked()
        {
            // True when the DailyLogin timestamp, set by DailyLoginOperation on a claim, falls on
            // today's date.
            var time =
                GameUtils.FromUnixTimestamp(
                    Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyLogin));
            var today = DateTime.Today;
            return time.Date == today.Date;
        }

        public int GetDailyLoginCumulativeCount()
        {
            return DailyLoginSaveData.CumulativeCount;
        }

        public bool GetIsCumulativeRewardPicked(int id)
        {
            // A box counts as picked only when its entry exists and is true;
            // ResetDailyLoginCumulative clears all entries for the next cycle.
            return DailyLoginSaveData.CumulativeBoxStateDic.ContainsKey(id) &&
                   DailyLoginSaveData.CumulativeBoxStateDic[id];
        }

        public int GetAchievementValue(int achievementType)
        {
            // Missing achievement types read as 0, matching how AddAchievementValueOperation
            // starts them.
            var dic = AchievementSaveData.Dic;
            if (!dic.ContainsKey(achievementType))
            {
                return 0;
            }

            return dic[achievementType];
        }

        public Dictionary<int, int> GetAchievementStateDic()
        {
            return AchievementSaveData.StateDic;
        }

        public int GetGalleryValue(int galleryId)
        {
            // Kill counts are stored by monster id, but callers pass a gallery id; the gallery
            // config maps one to the other, so several galleries sharing a monster read the same
            // count.
            var monsterId = Locator.ConfigManager.GetGallery(galleryId).MonsterId;
            var dic = GallerySaveData.Dic;
            if (!dic.ContainsKey(monsterId))
            {
                return 0;
            }
            else
            {
                return dic[monsterId];
            }
        }

        public int GetGalleryState(int galleryId)
        {
            // Unlock states are stored by gallery id, unlike the kill counts; a missing entry
            // reads as 0.
            var dic = GallerySaveData.StateDic;
            if (!dic.ContainsKey(galleryId))
            {
                return 0;
            }

            return dic[galleryId];
        }

        public Dictionary<int, int> GetGalleryStateDic()
        {
            // Returns the live state dictionary, so changes made by a caller are kept without a
            // save.
            return GallerySaveData.StateDic;
        }

        public List<ShopItemSaveData> GetShopItemSaveDataList()
        {
            // The shop refreshes when the list is read: if the last refresh timestamp is not on
            // today's date, a new random offer list replaces the old one before it is returned.
            var timestampValue = GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.ShopRefresh);
            var time = GameUtils.FromUnixTimestamp(timestampValue);
            var today = DateTime.Today;
            if (time.Date != today.Date)
            {
                ShopItemListRefreshOperation();
            }

            return new List<ShopItemSaveData>(_shopItemSaveDataDic.Values);
        }

        public ShopItemSaveData GetShopItem(int id)
        {
            // An unknown id returns the type's default value, not a stored offer, so callers must
            // check the id before relying on its fields.
            if (_shopItemSaveDataDic.ContainsKey(id))
            {
                return _shopItemSaveDataDic[id];
            }

            return default;
        }

        public bool GetIsAnyOneTower()
        {
            // True once any main-mode tower exists.
            return _towerDataDic.Count > 0;
        }

        public bool GetIsAnyOneFoundation()
        {
            // Stops at the first plot in FOUNDATION state; plots holding towers do not count here,
            // unlike GetFoundationCount.
            foreach (var kvp in this._plotDataDic)
            {
                if (kvp.Value.State == GameScripts.Enum.PLOT_STATE.FOUNDATION)
                {
                    return true;
                }
            }

            return false;
        }

        public bool GetTreasureCollectionBondIsActive(int bondId)
        {
            // A bond counts as active as soon as it has an entry; CheckTreasureBondActiveOperation
            // adds that entry.
            return this._treasureSaveData.TreasureBondDic.ContainsKey(bondId);
        }

        /// <summary>
        /// Returns the type's default value for an inactive bond, so callers should check
        /// GetTreasureCollectionBondIsActive first.
        /// </summary>
        public TreasureBondSaveData GetTreasureBondSaveData(int bondId)
        {
            if (!this._treasureSaveData.TreasureBondDic.ContainsKey(bondId))
            {
                return default;
            }

            return this._treasureSaveData.TreasureBondDic[bondId];
        }

        public List<TreasureBondSaveData> GetTreasureBondSaveDataList()
        {
            // Copies the bond values into a new list for display; changes to the list do not reach
            // the save.
            return new List<TreasureBondSaveData>(_treasureSaveData.TreasureBondDic.Values);
        }

        public bool GetTreasureCollectionIsActive(int collectionId)
        {
            // Activation is recorded by presence in TreasureCollectionDic; the value stored there
            // plays no part.
            return _treasureSaveData.TreasureCollectionDic.ContainsKey(collectionId);
        }

        public int GetTreasureCollectionItemCount(int collectionId)
        {
            // TryGetValue leaves itemCount at 0 when the collection has never been obtained, so a
            // missing entry reads as zero owned.
            _treasureSaveData.TreasureCountDic.TryGetValue(collectionId, out var itemCount);
            return itemCount;
        }

        public List<cfg.TypeItemValue> GetTreasureCollectionItemDataList()
        {
            var itemDataList = new List<cfg.TypeItemValue>();
            // Lists owned counts only for collections that are already active, each as a
            // TreasureCollection item entry with its count.
            foreach (var kvp in _treasureSaveData.TreasureCountDic)
            {
                if (GetTreasureCollectionIsActive(kvp.Key))
                {
                    itemDataList.Add(new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.TreasureCollection, kvp.Key, kvp.Value));
                }
            }

            return itemDataList;
        }

        public bool GetTreasureCollectionIsEnableActive(int collectionId)
        {
            // A collection can be activated only when it is not yet active and at least one copy
            // is owned; ActiveTreasureCollectionOperation then spends one.
            if (GetTreasureCollectionIsActive(collectionId))
            {
                return false;
            }

            if (GetTreasureCollectionItemCount(collectionId) <= 0)
            {
                return false;
            }

            return true;
        }

        public List<int> GetTreasureCollectionIdList()
        {
            // The ids of all activated collections, in the dictionary's key order.
            return _treasureSaveData.TreasureCollectionDic.Keys.ToList();
        }

        /// <summary>
        /// 获取三倍老速时间是否有效
        /// </summary>
        public bool GetIsTripleSpeedValid()
        {
            // The TripleSpeed timestamp holds the end time, in the same unit as
            // GameUtils.GetUnixTimestamp, so the boost is active while that end lies in the
            // future.
            var endTimestamp = GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.TripleSpeed);
            var nowTimestamp = GameUtils.GetUnixTimestamp();
            return endTimestamp > nowTimestamp;
        }

        public bool GetIsGiftUsed(string giftCode)
        {
            // A code never redeemed is absent, and TryGetValue then yields false.
            _giftSaveData.Dic.TryGetValue(giftCode, out var state);
            return state;
        }

        // 无尽数据 ----

        public bool SetEndlessGameReviveData()
        {
            // Returns false when the revive snapshot has no wave (WaveIndex 0). Otherwise the
            // snapshot, marked ReviveAvailable, replaces the current endless data in memory only;
            // nothing is persisted here.
            var endlessGameSaveData = GameScripts.GameFunc.EndlessFunc.ReviveData;
            if (endlessGameSaveData.WaveIndex == 0)
            {
                return false;
            }

            endlessGameSaveData.ReviveState = (int)GameScripts.Enum.ENDLESS_DATA_REVIVE_STATE.ReviveAvailable;
            _endlessSaveData = endlessGameSaveData;
            return true;
        }
        
        public bool SetEndlessGameRevive()
        {
            // Marks the current endless data as revivable without replacing it and without saving.
            _endlessSaveData.ReviveState = (int)GameScripts.Enum.ENDLESS_DATA_REVIVE_STATE.ReviveAvailable;
            return true;
        }

        public bool StartEndlessGameOperation()
        {
            // Refuses once EndlessFunc reports no runs left today, before any counter changes.
            if (GameScripts.GameFunc.EndlessFunc.GetTodayLeftEndlessCount() <= 0)
            {
                Locator.NoticeManager.OnNotice("今日次数已用完");
                return false;
            }

            // 增加次数
            var value = GetCommonValue((int)GameScripts.Enum.COMMON_VALUE_TYPE.EndlessBattleCount);
            // Records the time of this start together with the incremented run count, then adds
            // progress to the EndlessGame daily task.
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.EndlessBattleCount, GameUtils.GetUnixTimestamp());
            SetCommonValueOperation((int)GameScripts.Enum.COMMON_VALUE_TYPE.EndlessBattleCount, value + 1);
            // 任务
            AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EndlessGame, 1);
            return true;
        }

        public bool ClearEndlessSaveData()
        {
            // Clearing writes zeros and empty dictionaries and saves at once; WaveIndex 0 is what
            // GetIsEndlessDataSave reads as "no run saved".
            _endlessSaveData = new EndlessSaveData(0, 0, 0, 0,
                0, new Dictionary<string, TowerSaveData>(),
                new Dictionary<string, int>(), new Dictionary<int, int>());
            Locator.DataSaveManager.EndlessDataSaving();
            return true;
        }

        public bool EndlessDataSaveOperation(int coreHp, int waveIndex, int level, int exp,
            int reviveState, Dictionary<string, int> towerHpDic)
        {
            // Replaces the run's scalar values and tower HP map but carries over the current tower
            // and entry dictionaries, so towers built during the run survive each save.
            _endlessSaveData = new EndlessSaveData(coreHp, waveIndex, level, exp, reviveState,
                _endlessSaveData.TowerSaveDataDic, towerHpDic,
                _endlessSaveData.EntryCountDic);

            Locator.DataSaveManager.EndlessDataSaving();
            return true;
        }

        public bool GetIsEndlessDataSave()
        {
            // A run is considered saved when it has reached a wave above 0; ClearEndlessSaveData
            // resets it to 0.
            return _endlessSaveData.WaveIndex > 0;
        }


        public bool SetEndlessEntryDic(Dictionary<int, int> entryCountDic)
        {
            // A null dictionary is refused so the save never holds a null entry map; otherwise the
            // caller's dictionary is stored by reference and saved.
            if (entryCountDic == null)
            {
                return false;
            }

            _endlessSaveData.EntryCountDic = entryCountDic;
            Locator.DataSaveManager.EndlessDataSaving();
            return true;
        }

        public bool EndlessBuildTowerOperation(int plotIndex, int towerType)
        {
            // The tower's level comes from the live EndlessBattleAgent, so this must be called
            // during an endless battle. Dictionary.Add throws on a repeated key, which the
            // generated guid avoids.
            var level = Locator.BattleManager.EndlessBattleAgent.GetTowerLevel(towerType);
            var towerSaveData = new TowerSaveData(GameUtils.GenerateUniqueCode(), towerType, level, plotIndex);
            _endlessSaveData.TowerSaveDataDic.Add(towerSaveData.Guid, towerSaveData);
            Locator.DataSaveManager.EndlessDataSaving();
            EndlessEventDefine.EndlessBuildTowerEvent.SendEventMessage(plotIndex, towerSaveData.Guid);
            return true;
        }

        public bool EndlessRemoveTowerOperation(string towerGuid)
        {
            // The indexer requires the guid to exist in the endless save; its type is read before
            // removal so the event can still carry it.
            var towerType = _endlessSaveData.TowerSaveDataDic[towerGuid].Type;
            _endlessSaveData.TowerSaveDataDic.Remove(towerGuid);
            Locator.DataSaveManager.EndlessDataSaving();
            EndlessEventDefine.EndlessRemoveTowerEvent.SendEventMessage(towerType, towerGuid);
            return true;
        }

        public bool EndlessTowerUpgradeOperation(int towerType)
        {
            var towerGuidList = new List<string>();
            // Guids are gathered first so the second loop can write entries back without changing
            // the dictionary while it is being enumerated.
            foreach (var guid in _endlessSaveData.TowerSaveDataDic.Keys)
            {
                if (_endlessSaveData.TowerSaveDataDic[guid].Type == towerType)
                {
                    towerGuidList.Add(guid);
                }
            }

            foreach (var towerGuid in towerGuidList)
            {
                var towerSaveData = _endlessSaveData.TowerSaveDataDic[towerGuid];
                // Without an EndlessBattleAgent the levels stay unchanged, yet the save and the
                // upgrade event still happen.
                if (Locator.BattleManager.EndlessBattleAgent != null)
                {
                    towerSaveData.Level = Locator.BattleManager.EndlessBattleAgent.GetTowerLevel(towerType);
                    _endlessSaveData.TowerSaveDataDic[towerGuid] = towerSaveData;
                }
            }

            Locator.DataSaveManager.EndlessDataSaving();
            EndlessEventDefine.EndlessTowerUpgradeEvent.SendEventMessage(towerType);
            return true;
        }

        /// <summary>
        /// 支付 TypeItemValue 一组道具
        /// </summary>
        /// <param name="itemValueList">TypeItemValue 型的 itemValue 列表</param>
        private bool PayItemOperation(List<cfg.TypeItemValue> itemValueList)
        {
            // 检查货币是否足够
            var (checkResult, missingItem) = CheckItemEnough(itemValueList);
            // Everything is checked before anything is deducted, so a shortage leaves all counts
            // untouched and shows a notice naming the first missing item.
            if (!checkResult && missingItem != null)
            {
                var config = Locator.ConfigManager.GetItem(missingItem.Type, missingItem.ItemId);
                Locator.NoticeManager.OnNotice($"<color=#FF2323>{config.Name}</color> 数量不足");
                return false;
            }

            foreach (cfg.TypeItemValue item in itemValueList)
            {
                // Only items that already have an entry are deducted; since the check passed,
                // every entry with a positive Count has one.
                var itemType = (GameScripts.Enum.VALUE_ITEM_TYPE)item.ItemId;
                if (_valueItemDic.ContainsKey(itemType))
                {
                    // Diamond spending is also counted toward the DiamondConsume achievement, by
                    // the amount spent.
                    if (itemType == GameScripts.Enum.VALUE_ITEM_TYPE.Diamond)
                    {
                        Locator.DataManager.AddAchievementValueOperation(
                            (int)GameScripts.Enum.ACHIEVEMENT_TYPE.DiamondConsume, item.Count);
                    }

                    // Each deduction raises ItemUpdateEvent with the new total, so listeners see
                    // every change.
                    _valueItemDic[itemType] -= item.Count;
                    Debug.Log("支付使用道具 " + itemType + " " + item.Count);
                    GameEventDefine.ItemUpdateEvent.SendEventMessage(item.Type, item.ItemId,
                        _valueItemDic[itemType]);
                }
            }

            // One save and one red-dot refresh cover the whole list after all deductions.
            Locator.DataSaveManager.ItemSaveDataSaving();
            Locator.RedDotManager.OnItemUpdate();
            return true;
        }

        /// <summary>
        /// 预处理随机礼包，将随机礼包转成对应的道具
        /// </summary>
        private List<cfg.TypeItemValue> PreProcessRandomPackage(List<cfg.TypeItemValue> typeItemValueList)
        {
            // Works on a copy so the caller's list, often a config list, is never changed. The
            // loop runs backwards so RemoveAt does not shift entries not yet visited.
            var tempRandomPackageList = new List<cfg.TypeItemValue>();
            typeItemValueList = new List<cfg.TypeItemValue>(typeItemValueList);
            for (var i = typeItemValueList.Count - 1; i >= 0; i--)
            {
                var tempTypeItemValue = typeItemValueList[i];
                var item = Locator.ConfigManager.GetItem(tempTypeItemValue.Type, tempTypeItemValue.ItemId);
                if (item.ItemType == (int)GameScripts.Enum.ITEM_TYPE_SUB.RandomPackage)
                {
                    tempRandomPackageList.Add(tempTypeItemValue);
                    typeItemValueList.RemoveAt(i);
                }
            }

            foreach (var typeItemValue in tempRandomPackageList)
            {
                // Each package entry is replaced by GetRandomItems drawn from its package's
                // RandomContentList with the entry's Count. The drawn items are appended after the
                // scan, so they are not checked for packages again.
                var itemValueList =
                    CommonFunc.GetRandomItems(Locator.ConfigManager.GetPackage(typeItemValue.ItemId)
                        .RandomContentList, typeItemValue.Count);
                typeItemValueList.AddRange(itemValueList);
            }

            return typeItemValueList;
        }

        /// <summary>
        /// 获得 TypeItemValue 一组道具
        /// </summary>
        public bool GainItemOperation(List<cfg.TypeItemValue> typeItemValueList, bool isNotice = true)
        {
            // Packages are expanded before anything is granted, so notices and data refer to the
            // real items received.
            typeItemValueList = PreProcessRandomPackage(typeItemValueList);
            foreach (var typeItemValue in typeItemValueList)
            {
                if (isNotice)
                {
                    // The notice is shown before the entry is routed, so it appears even for a
                    // type the switch below does not handle.
                    Locator.NoticeManager.OnGainItem(typeItemValue.Type, typeItemValue.ItemId, typeItemValue.Count);
                }

                // Only the three handled types change data; any other Type falls through the
                // switch and grants nothing.
                switch (typeItemValue.Type)
                {
                    case (int)GameScripts.Enum.ITEM_TYPE.Noraml:
                        GainNormalItemOperation(typeItemValue);
                        break;
                    case (int)GameScripts.Enum.ITEM_TYPE.TreasureCollection:
                        GainTreasureCollectionOperation(typeItemValue);
                        break;
                    case (int)GameScripts.Enum.ITEM_TYPE.Equip:
                        // Equipment is created one piece at a time at level 1, so a Count of 3
                        // yields three separate pieces with their own guids and rolled entries.
                        for (int i = 0; i < typeItemValue.Count; i++)
                        {
                            GainEquipOperation(typeItemValue.ItemId, 1);
                        }
                        break;
                }
            }

            // One red-dot refresh covers the whole batch; each handler has already saved its own
            // category.
            Locator.RedDotManager.OnItemUpdate();
            return true;
        }

        /// <summary>
        /// 获得普通道具
        /// </summary>
        public bool GainNormalItemOperation(cfg.TypeItemValue typeItemValue)
        {
            // Adds to the existing count or starts a new entry; both branches end with the total
            // in the dictionary for the event below.
            var itemType = (GameScripts.Enum.VALUE_ITEM_TYPE)typeItemValue.ItemId;
            var itemConfig = Locator.ConfigManager.GetItem(typeItemValue.Type, typeItemValue.ItemId);
            if (_valueItemDic.ContainsKey(itemType))
            {
                _valueItemDic[itemType] += typeItemValue.Count;
            }
            else
            {
                _valueItemDic[itemType] = typeItemValue.Count;
            }

            // Exp is kept as an item count and also fed to the player's experience, so it can
            // trigger level-ups from here.
            if (itemType == GameScripts.Enum.VALUE_ITEM_TYPE.Exp)
            {
                GainPlayerExpOperation(typeItemValue.Count);
            }

            GameEventDefine.ItemUpdateEvent.SendEventMessage(typeItemValue.Type, typeItemValue.ItemId,
                _valueItemDic[itemType]);
            Locator.DataSaveManager.ItemSaveDataSaving();
            return true;
        }

        /// <summary>
        /// 获得玩家经验
        /// </summary>
        public bool GainPlayerExpOperation(int value)
        {
            Debug.Log("玩家经验提升到从 " + PlayerExp + "升级到 " + (PlayerExp + value));
            // Experience accumulates without being reset on level-up, so each level's Exp
            // threshold is a cumulative total.
            _playerExp = _playerExp + value;

            var tempLevel = this.Level;
            // 当有下一级时
            while (true)
            {
                // Climbs while the total reaches the current level's threshold; a threshold of 0
                // marks the last level. Example: thresholds 100 for level 1 and 250 for level 2,
                // an Exp of 80 plus 200 gives 280, which passes both and stops at level 3 if level
                // 3's Exp is 0 or above 280.
                var playerLevelCfgNext = Locator.ConfigManager.GetPlayerLevel(tempLevel);
                if (playerLevelCfgNext.Exp == 0 || PlayerExp < playerLevelCfgNext.Exp)
                {
                    break;
                }

                tempLevel = tempLevel + 1;
            }
            
            Debug.Log("玩家等级提升到从 " + Level + "升级到 " + tempLevel);
            // Without a level change only the experience is saved; otherwise
            // PlayerLevelUpOperation saves both and grants rewards.
            if (Level == tempLevel)
            {
                Locator.DataSaveManager.PlayerSaveDataSaving();
            }
            else
            {
                PlayerLevelUpOperation(tempLevel);
            }

            // Sent after any level-up handling, so listeners see the final experience value.
            GameEventDefine.PlayerExpUpdateEvent.SendEventMessage(PlayerExp);
            return true;
        }

        public bool PlayerLevelUpOperation(int level)
        {
            List<cfg.TypeItemValue> allRewardList = new List<cfg.TypeItemValue>();

            // Rewards are gathered for every level crossed, not just the final one: going from 1
            // to 3 collects the rewards of levels 2 and 3 and announces the towers they unlock.
            for (var tempLevel = this.Level + 1; tempLevel <= level; tempLevel++)
            {
                cfg.PlayerLevel playerLevelConfig = Locator.ConfigManager.GetPlayerLevel(tempLevel);
                foreach (cfg.TypeItemValue item in playerLevelConfig.Reward)
                {
                    cfg.TypeItemValue.Add(allRewardList, item);
                }

                foreach (int towerId in playerLevelConfig.TowerId)
                {
                    // A TowerId entry of 0 or less means the level unlocks no tower; the notice
                    // uses the level-1 tower config for the name.
                    if (towerId > 0)
                    {
                        var towerConfig = Locator.ConfigManager.GetTower(towerId, 1);
                        Locator.NoticeManager.OnNotice(
                            $"解锁防御塔<color=#00B416>{towerConfig.Name}</color>");
                    }
                }
            }

            Locator.AudioManager.PlaySound("jidishengji", 0.2f);
            // The new level is stored before GainItemOperation runs, so Exp among the rewards
            // re-enters GainPlayerExpOperation from the new level and cannot grant these levels
            // twice.
            _playerLevel = level;

            GameEventDefine.PlayerLevelUpEvent.SendEventMessage(level);
            Locator.NoticeManager.OnPlayerLevelUp(level);
            Locator.DataSaveManager.PlayerSaveDataSaving();

            // Rewards are granted last, after the level-up event and save, through the normal item
            // path with notices.
            GainItemOperation(allRewardList);
            return true;
        }

        public bool BuildTowerOperation(int plotIndex, int towerType)
        {
            // All refusals happen before PayItemOperation, so a failed build costs nothing:
            // unknown plot, a plot already holding a tower, the overall tower cap, then the
            // per-type cap.
            if (!_plotDataDic.ContainsKey(plotIndex))
            {
                Locator.NoticeManager.OnNotice("该地块不存在");
                return false;
            }

            if (_plotDataDic[plotIndex].State == GameScripts.Enum.PLOT_STATE.TOWER)
            {
                Locator.NoticeManager.OnNotice("该地块已建造");
                return false;
            }

            if (GameScripts.GameFunc.CoreFunc.IsOverTowerCount())
            {
                Locator.NoticeManager.OnNotice("防御塔数量已达上限");
                return false;
            }

            var maxCount = GameScripts.GameFunc.TowerFunc.GetTowerTypeMaxCount(towerType);
            if (GameScripts.GameFunc.TowerFunc.GetTowerTypeCount(towerType) >= maxCount)
            {
                Locator.NoticeManager.OnNotice("该类型防御塔数量已达上限");
                return false;
            }

            // Building costs the LevelCost of the level-1 config; RemoveTowerOperation refunds it
            // as the first step of the level chain.
            var towerConfig = Locator.ConfigManager.GetTower(towerType, 1);
            var towerLevelCost = towerConfig.LevelCost;

            if (!PayItemOperation(towerLevelCost))
            {
                return false;
            }

            // 保存数据
            var towerData = new TowerData(GameUtils.GenerateUniqueCode(), towerType, 1, plotIndex);
            // The tower and its plot are linked both ways before saving, keeping the
            // TOWER-plot-to-guid rule that InitTowerData relies on.
            _towerDataDic[towerData.Guid] = towerData;
            _plotDataDic[plotIndex].State = GameScripts.Enum.PLOT_STATE.TOWER;
            _plotDataDic[plotIndex].TowerGuid = towerData.Guid;

            // 写入本地存储
            Locator.DataSaveManager.PlotSaveDataSaving();
            Locator.DataSaveManager.TowerSaveDataSaving();
            // 发送事件
            GameEventDefine.BuildTowerEvent.SendEventMessage(plotIndex, towerData.Guid);
            return true;
        }

        public bool UpgradeTowerOperation(string towerGuid)
        {
            // 获取塔数据
            var towerData = GetTowerData(towerGuid);
            // 获取升级等级
            var towerId = towerData.Id;
            var nextLevel = towerData.Level + 1;
            // 获取要花费的价格
            var nextTowerLevelConfig = Locator.ConfigManager.GetTower(towerId, nextLevel);
            // The price of reaching level n+1 is the LevelCost of the level n+1 config, and a
            // missing config marks the current level as the maximum.
            if (nextTowerLevelConfig == null)
            {
                Locator.NoticeManager.OnNotice("防御塔已到达最高等级");
                return false;
            }

            var levelCost = nextTowerLevelConfig.LevelCost;
            if (!PayItemOperation(levelCost))
            {
                return false;
            }

            // TowerData is replaced rather than changed in place, keeping guid and plot while
            // raising the level.
            _towerDataDic[towerData.Guid] = new TowerData(towerData.Guid, towerId, nextLevel, towerData.Plot);
            Locator.DataSaveManager.TowerSaveDataSaving();
            GameEventDefine.UpgradeTowerEvent.SendEventMessage(towerData.Guid);
            return true;
        }

        public bool TransTowerOperation(string towerGuid, int plotIndex)
        {
            // 获取塔数据
            TowerData towerData = GetTowerData(towerGuid);
            // A move is only allowed onto a plot in FOUNDATION state, so the target can be neither
            // empty nor already holding a tower.
            if (_plotDataDic[plotIndex].State != GameScripts.Enum.PLOT_STATE.FOUNDATION)
            {
                Locator.NoticeManager.OnNotice("该地块不可移动");
                return false;
            }

            // 转移塔
            _plotDataDic[towerData.Plot].State = GameScripts.Enum.PLOT_STATE.FOUNDATION;
            // The old plot goes back to FOUNDATION with an empty guid, the same state
            // RemoveTowerOperation leaves, before the new plot is linked.
            _plotDataDic[towerData.Plot].TowerGuid = "";

            _plotDataDic[plotIndex].State = GameScripts.Enum.PLOT_STATE.TOWER;
            _plotDataDic[plotIndex].TowerGuid = towerGuid;
            _towerDataDic[towerGuid] = new TowerData(towerGuid, towerData.Id, towerData.Level, plotIndex);

            Locator.DataSaveManager.PlotSaveDataSaving();
            Locator.DataSaveManager.TowerSaveDataSaving();
            // 发送事件
            GameEventDefine.TransTowerEvent.SendEventMessage(towerGuid, plotIndex);
            return true;
        }

        public bool RemoveTowerOperation(string towerGuid)
        {
            // The tower must exist; its type, level and plot are read before removal because the
            // refund below needs them.
            TowerData towerData = GetTowerData(towerGuid);
            int id = (int)towerData.TowerType;
            int level = towerData.Level;
            int plot = towerData.Plot;

            // The plot keeps its foundation when the tower goes, so removing a tower never returns
            // a plot to EMPTY.
            _plotDataDic[plot].State = GameScripts.Enum.PLOT_STATE.FOUNDATION;
            _plotDataDic[plot].TowerGuid = "";
            _towerDataDic.Remove(towerGuid);
            Locator.DataSaveManager.PlotSaveDataSaving();
            Locator.DataSaveManager.TowerSaveDataSaving();

            // 防御塔回收 返还等级消耗
            List<cfg.Tower> towerConfigList = Locator.ConfigManager.GetTowerLevelList(id);
            List<cfg.TypeItemValue> allRefundList = new List<cfg.TypeItemValue>();
            // Refunds the LevelCost of the first level entries of the type's level list, taking
            // entry i as the cost of level i+1. A level-3 tower refunds entries 0, 1 and 2: its
            // build cost and both upgrades.
            for (var i = 0; i < level; i++)
            {
                cfg.Tower tempTower = towerConfigList[i];
                foreach (cfg.TypeItemValue item in tempTower.LevelCost)
                {
                    cfg.TypeItemValue.Add(allRefundList, item);
                }
            }

            // The refund goes through GainItemOperation with notices, after the plot and tower
            // data have already been saved.
            GainItemOperation(allRefundList);
            GameEventDefine.RemoveTowerEvent.SendEventMessage(towerGuid);
            return true;
        }

        public bool BuildFoundationOperation(int plotIndex)
        {
            // A missing plot is only logged, while an already built plot shows a notice to the
            // player.
            if (!_plotDataDic.ContainsKey(plotIndex))
            {
                Debug.Log("该地块不存在");
                return false;
            }

            if (_plotDataDic[plotIndex].State != GameScripts.Enum.PLOT_STATE.EMPTY)
            {
                Locator.NoticeManager.OnNotice("该地块已建造");
                return false;
            }

            // The price of a foundation depends on how many plots are already built. With three
            // non-empty plots the level-4 foundation config sets the price, and a missing config
            // refuses the build.
            var foundationCount = GetFoundationCount();
            var foundationConfig = Locator.ConfigManager.GetFoundation(foundationCount + 1);
            if (foundationConfig == null)
            {
                Debug.LogError("找不到对应的 foundation 配置表 " + (foundationCount + 1));
                return false;
            }

            if (!PayItemOperation(foundationConfig.Cost))
            {
                return false;
            }

            // Only the state changes; TowerGuid stays as it was, since a foundation holds no
            // tower.
            _plotDataDic[plotIndex].State = GameScripts.Enum.PLOT_STATE.FOUNDATION;
            Locator.DataSaveManager.PlotSaveDataSaving();
            GameEventDefine.BuildFoundationEvent.SendEventMessage(plotIndex);
            return true;
        }

        public bool SetStageStateOperation(float coreHpPercent)
        {
            // Applies to whichever stage the BattleManager reports as current, creating its save
            // entry on the first result.
            var stageId = Locator.BattleManager.CurStageId;
            var curBattleStageState = (int)CodeConfig.GetStageState(coreHpPercent);
            if (!this._stageSaveDataDic.ContainsKey(stageId))
            {
                _stageSaveDataDic[stageId] = new StageSaveData(stageId);
            }

            var stageSaveData = _stageSaveDataDic[stageId];

            bool isStageUnlockEvent = false;

            // Only a result better than the saved one changes anything, so replaying with a worse
            // result keeps the best state and grants no achievements.
            if (curBattleStageState > stageSaveData.State)
            {
                // The first clear of an unfinished stage counts toward StagePass and later unlocks
                // the next stage.
                if (stageSaveData.State == (int)GameScripts.Enum.STAGE_STATE.Unfinished)
                {
                    // 成就 通关自然数增加
                    Locator.DataManager.AddAchievementValueOperation(
                        (int)GameScripts.Enum.ACHIEVEMENT_TYPE.StagePass, 1);
                    isStageUnlockEvent = true;
                }

                stageSaveData.State = curBattleStageState;

                // Each star reward below the reached state is lifted to 1 (claimable). A value
                // above 1 is left alone, so a reward already claimed is not made claimable again.
                if (curBattleStageState >= (int)GameScripts.Enum.STAGE_STATE.OneStar)
                {
                    stageSaveData.RewardState1 =
                        stageSaveData.RewardState1 > 1 ? stageSaveData.RewardState1 : 1;
                }

                if (curBattleStageState >= (int)GameScripts.Enum.STAGE_STATE.TwoStar)
                {
                    stageSaveData.RewardState2 =
                        stageSaveData.RewardState2 > 1 ? stageSaveData.RewardState2 : 1;
                }

                // The ThreeStarPass achievement counts once each time a result improves to three
                // stars or higher.
                if (curBattleStageState >= (int)GameScripts.Enum.STAGE_STATE.ThreeStar)
                {
                    // 成就 完美通关自然数增加
                    Locator.DataManager.AddAchievementValueOperation(
                        (int)GameScripts.Enum.ACHIEVEMENT_TYPE.ThreeStarPass, 1);
                    stageSaveData.RewardState3 =
                        stageSaveData.RewardState3 > 1 ? stageSaveData.RewardState3 : 1;
                }
            }

            // Written back and saved even when nothing improved, which also stores a new entry for
            // a first attempt.
            _stageSaveDataDic[stageId] = stageSaveData;
            Locator.DataSaveManager.StageDataSaving();

            if (isStageUnlockEvent)
            {
                // The unlock event names the following stage, stageId + 1, and fires only on the
                // first clear.
                GameEventDefine.StageUnlockEvent.SendEventMessage(stageId + 1);
            }

            return true;
        }

        public int GetMaxStageIndex()
        {
            // Finds the highest stage with a nonzero state, then offers the next one if the config
            // has it. With stages 1 to 5 cleared it returns 6 when stage 6 exists, else 5; with
            // nothing cleared it returns 1 when stage 1 exists.
            var maxIndex = 0;
            foreach (var kvp in this._stageSaveDataDic.Values)
            {
                if (kvp.State > 0)
                {
                    maxIndex = maxIndex < kvp.StageIndex ? kvp.StageIndex : maxIndex;
                }
            }

            if (Locator.ConfigManager.GetStage(maxIndex + 1) != null)
            {
                return maxIndex + 1;
            }

            return maxIndex;
        }

        public int GetStageRewardState(int stageIndex, int stageRewardIndex)
        {
            var stageSaveData = GetStageSaveData(stageIndex);
            // Reward indexes 1 to 3 map to the three star rewards; any other index reads as 0.
            switch (stageRewardIndex)
            {
                case 1:
                    return stageSaveData.RewardState1;
                case 2:
                    return stageSaveData.RewardState2;
                case 3:
                    return stageSaveData.RewardState3;
                default:
                    return 0;
            }
        }

        public bool PickStageRewardOperation(int stageIndex, int stageRewardIndex)
        {
            var stageSaveData = GetStageSaveData(stageIndex);
            var stageConfig = Locator.ConfigManager.GetStage(stageIndex);
            // The state is read through GetRewardState, so an unplayed stage yields its fresh
            // default and is refused as unfinished.
            int stageRewardState = GetStageRewardState(stageIndex, stageRewardIndex);
            if (stageRewardState == (int)GameScripts.Enum.TASK_STATE.Received)
            {
                Locator.NoticeManager.OnNotice("奖励已领取");
                return false;
            }

            if (stageRewardState == (int)GameScripts.Enum.TASK_STATE.Unfinished)
            {
                Locator.NoticeManager.OnNotice("目标未完成");
                return false;
            }

            // The state is marked Received before the reward is granted, and an index outside 1 to
            // 3 leaves the reward list empty.
            List<cfg.TypeItemValue> rewardList = new List<cfg.TypeItemValue>();
            switch (stageRewardIndex)
            {
                case 1:
                    stageSaveData.RewardState1 = (int)GameScripts.Enum.TASK_STATE.Received;
                    rewardList = stageConfig.StageReward1;
                    break;
                case 2:
                    stageSaveData.RewardState2 = (int)GameScripts.Enum.TASK_STATE.Received;
                    rewardList = stageConfig.StageReward2;
                    break;
                case 3:
                    stageSaveData.RewardState3 = (int)GameScripts.Enum.TASK_STATE.Received;
                    rewardList = stageConfig.StageReward3;
                    break;
            }

            // A separate list built through cfg.TypeItemValue.Add is passed on instead of the
            // config list, and an empty one skips GainItemOperation.
            List<cfg.TypeItemValue> tempRewardList = new List<cfg.TypeItemValue>();
            foreach (cfg.TypeItemValue item in rewardList)
            {
                cfg.TypeItemValue.Add(tempRewardList, item);
            }

            if (tempRewardList.Count > 0)
            {
                GainItemOperation(tempRewardList);
            }

            // Writing back is needed because stageSaveData may be a fresh value from
            // GetStageSaveData that the dictionary does not yet hold.
            _stageSaveDataDic[stageIndex] = stageSaveData;
            Locator.DataSaveManager.StageDataSaving();

            GameEventDefine.StageRewardPickEvent.SendEventMessage();
            return true;
        }

        public bool UnlockTowerTechOperation(int towerType, int techId)
        {
            // -1 for either id means no tech is selected.
            if (towerType == -1 || techId == -1)
            {
                return false;
            }

            int level = GetTowerTechLevel(towerType, techId);

            // The next level's config is looked up before paying. A missing config, or a current
            // level already at the length of the level list, means the tech is maxed.
            cfg.TowerTech towerTechConfig =
                Locator.ConfigManager.GetTowerTech(towerType, techId, level + 1);
            List<cfg.TowerTech> techLevelList =
                Locator.ConfigManager.GetTowerTechLevelList(towerType, techId);
            if (towerTechConfig == null || level >= techLevelList.Count)
            {
                Locator.NoticeManager.OnNotice("已升至最高等级");
                return false;
            }

            // Checks the player level requirement of the level being bought, not of the current
            // one.
            if (Level < towerTechConfig.PlayerLevel)
            {
                Locator.NoticeManager.OnNotice("玩家等级不足");
                return false;
            }

            // A tech needs the tech before it at level 1 or higher; tech 1 has no prerequisite
            // because requiredTechId is then 0. For example, tech 3 requires tech 2.
            int requiredTechId = techId - 1;
            if (requiredTechId > 0 && GetTowerTechLevel(towerType, requiredTechId) <= 0)
            {
                Locator.NoticeManager.OnNotice("前置科技未解锁");
                return false;
            }

            // Payment is the last check, so every refusal above costs nothing.
            if (!PayItemOperation(towerTechConfig.LevelCost))
            {
                return false;
            }

            Locator.AudioManager.PlaySound("kejishengji", 0.2f);
            // Stored as a new save entry with the incremented level, replacing any earlier entry
            // for the pair.
            _towerTechSaveDataDic[(towerType, techId)] =
                new TowerTechSaveData(towerType, techId, level + 1);
            Locator.DataSaveManager.TowerTechDataSaving();
            GameEventDefine.TowerTechUnlockEvent.SendEventMessage(towerType, techId);
            return true;
        }

        public bool UnlockCoreTechOperation(int techId)
        {
            // The config is used without a null check, so techId must exist in the core tech
            // table.
            cfg.CoreTech config = Locator.ConfigManager.GetCoreTech(techId);

            if (Level < config.LevelNeed)
            {
                Locator.NoticeManager.OnNotice("玩家等级不足");
                return false;
            }

            // Tech n needs tech n - 1 present with a nonzero state; tech 1 has no prerequisite.
            int requiredTechId = techId - 1;
            if (requiredTechId > 0)
            {
                if (!_coreTechSaveDataDic.TryGetValue(requiredTechId, out var requiredData) ||
                    requiredData.State == 0)
                {
                    Locator.NoticeManager.OnNotice("前置科技未解锁");
                    return false;
                }
            }

            if (!PayItemOperation(config.LevelCost))
            {
                return false;
            }

            Locator.AudioManager.PlaySound("kejisheng2", 0.5f);
            // Unlocking writes state Unlock under the id, which also makes this id the new maximum
            // for GetCurTechId.
            _coreTechSaveDataDic[techId] =
                new CoreTechSaveData(
                    techId,
                    (int)GameScripts.Enum.CORE_TECH_STATE.Unlock
                );


            Locator.DataSaveManager.CoreTechDataSaving();
            GameEventDefine.CoreTechUnlockEvent.SendEventMessage(techId);
            return true;
        }

        public bool RefineEquipOperation(string equipGuid, List<int> lockList)
        {
            EquipSaveData? equipSaveDataNullable = GetEquipSaveData(equipGuid);
            if (!equipSaveDataNullable.HasValue)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            // The price depends on how many entries are locked: locking two entries uses the
            // refine config for a count of 2, and a count with no config is refused.
            int lockCount = lockList.Count;
            cfg.EquipRefine config = Locator.ConfigManager.GetEquipRefine(lockCount);
            if (config == null)
            {
                Locator.NoticeManager.OnNotice("洗练错误");
                return false;
            }

            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();
            typeItemValueList.Add(config.Cost);

            if (!PayItemOperation(typeItemValueList))
            {
                return false;
            }

            EquipSaveData equipSaveData = equipSaveDataNullable.Value;
            Dictionary<int, EquipEntrySaveData> oldDicEquipEntry = equipSaveData.DicEquipEntry;
            // A fresh set of entries is rolled for the equip id, then each locked index is copied
            // from the old set. Locking [0, 2] keeps entries 0 and 2 and rerolls the rest; every
            // locked index must exist in the old set.
            Dictionary<int, EquipEntrySaveData> newDicEquipEntry = GameScripts.GameFunc.EquipFunc.GetEquipEntryDic(equipSaveData.Id);
            // 复制锁定词条数据
            foreach (var index in lockList)
            {
                newDicEquipEntry[index] = oldDicEquipEntry[index];
            }

            var equipSaveDataRefine = new EquipSaveData(
                equipGuid,
                equipSaveData.Id,
                equipSaveData.Level,
                newDicEquipEntry
            );

            // The refined piece keeps guid, id and level; only its entries change.
            _equipSaveDataDic[equipGuid] = equipSaveDataRefine;
            AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EquipRefine, 1);
            Locator.DataSaveManager.EquipDataSaving();
            GameEventDefine.EquipInfoUpdateEvent.SendEventMessage(equipGuid);
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }

        public bool GainEquipOperation(int equipId, int level)
        {
            // The config must exist before a piece is created; the new piece gets a fresh guid and
            // freshly rolled entries.
            if (Locator.ConfigManager.GetEquip(equipId) == null)
            {
                Debug.LogError("找不到对应的装备配置表 " + equipId);
                return false;
            }

            var equipSaveData = new EquipSaveData(
                GameUtils.GenerateUniqueCode(),
                equipId,
                level,
                GameScripts.GameFunc.EquipFunc.GetEquipEntryDic(equipId)
            );

            _equipSaveDataDic[equipSaveData.Guid] = equipSaveData;
            Locator.DataSaveManager.EquipDataSaving();
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }

        public bool RecycleEquipOperation(string equipGuid)
        {
            EquipSaveData? equipSaveDataNullable = GetEquipSaveData(equipGuid);
            if (!equipSaveDataNullable.HasValue)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            // An equipped piece is unloaded first, so the tower's slot is cleared before the piece
            // disappears.
            int towerType = GetTowerTypeByEquipGuid(equipGuid);
            if (towerType != 0)
            {
                UnloadEquipOperation(towerType, equipGuid);
            }

            // The piece is removed from both the equipment and the equip-to-tower map so no entry
            // points to a missing guid.
            _equipSaveDataDic.Remove(equipGuid);
            _equipMapSaveData.EquipTowerMap.Remove(equipGuid);

            Locator.DataSaveManager.EquipDataSaving();
            return true;
        }
        
        public bool LoadEquipOperation(int towerType, string equipGuid)
        {
            EquipSaveData? equipSaveDataNullable = GetEquipSaveData(equipGuid);
            if (!equipSaveDataNullable.HasValue)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            EquipSaveData equipSaveData = equipSaveDataNullable.Value;
            int equipId = equipSaveData.Id;
            cfg.Equip equipConfig = Locator.ConfigManager.GetEquip(equipId);
            // The piece's slot type comes from its config, so a tower holds at most one piece per
            // slot type.
            int type = equipConfig.Type;

            // A TowerLimit of 0 lets any tower wear the piece; otherwise it must match towerType.
            if (equipConfig.TowerLimit != 0 && equipConfig.TowerLimit != towerType)
            {
                Locator.NoticeManager.OnNotice("装备类型限制");
                return false;
            }

            // A piece worn anywhere, even on another tower, must be unloaded first.
            if (GetIsEquipEquipped(equipGuid))
            {
                Locator.NoticeManager.OnNotice("该装备已被装备");
                return false;
            }

            // Whatever already sits in the slot is unloaded first, so loading replaces it instead
            // of leaving two pieces mapped to one slot.
            var equippedEquipGuid = GetTowerEquipGuid(towerType, type);
            if (!string.IsNullOrEmpty(equippedEquipGuid))
            {
                UnloadEquipOperation(towerType, equippedEquipGuid);
            }

            Debug.Log($"装备装备{equipGuid}到{towerType}的{type}位置");
            if (!EquipMapSaveData.TowerEquipMap.ContainsKey(towerType))
            {
                EquipMapSaveData.TowerEquipMap[towerType] = new Dictionary<int, string>();
            }

            // Both maps are updated together: slot to guid, and guid to tower type, the pair that
            // GetTowerEquipGuid and GetIsEquipEquipped read.
            EquipMapSaveData.TowerEquipMap[towerType][type] = equipGuid;
            EquipMapSaveData.EquipTowerMap[equipGuid] = towerType;
            Locator.DataSaveManager.EquipMapSaveDataSaving();
            // The equipped total level changes when a piece is worn, so the achievement value is
            // recomputed.
            UpdateAchievementEquipTotalLevel();
            GameEventDefine.EquipTowerMapUpdateEvent.SendEventMessage(towerType);
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }
        
        public bool UnloadEquipOperation(int towerType, string equipGuid)
        {
            EquipSaveData? equipSaveDataNullable = GetEquipSaveData(equipGuid);
            if (!equipSaveDataNullable.HasValue)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            EquipSaveData equipSaveData = equipSaveDataNullable.Value;
            int equipId = equipSaveData.Id;
            cfg.Equip equipConfig = Locator.ConfigManager.GetEquip(equipId);
            int type = equipConfig.Type;

            // Refuses unless this exact piece fills its slot on the given tower.
            if (GetTowerEquipGuid(towerType, type) != equipGuid)
            {
                Locator.NoticeManager.OnNotice("装备未装备");
                return false;
            }

            Debug.Log("卸载装备 " + equipGuid);

            if (!EquipMapSaveData.TowerEquipMap.ContainsKey(towerType))
            {
                EquipMapSaveData.TowerEquipMap[towerType] = new Dictionary<int, string>();
            }

            // The slot is set to null and the guid mapped to 0 rather than removing keys, which
            // both lookups read as empty or unequipped.
            EquipMapSaveData.TowerEquipMap[towerType][type] = null;
            EquipMapSaveData.EquipTowerMap[equipGuid] = 0;
            Locator.DataSaveManager.EquipMapSaveDataSaving();
            GameEventDefine.EquipTowerMapUpdateEvent.SendEventMessage(towerType);
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }
        
        public bool EquipUpgradeOperation(string equipGuid)
        {
            EquipData equipData = GetEquipData(equipGuid);
            if (equipData == null)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            int equipId = equipData.Id;
            var equipConfig = Locator.ConfigManager.GetEquip(equipId);
            // Refuses at the level limit before looking up the upgrade price.
            int levelLimit = equipConfig.LevelLimit;
            if (equipData.Level >= levelLimit)
            {
                Locator.NoticeManager.OnNotice("装备已达到最高等级");
                return false;
            }

            // The price of going from level n to n+1 is the level n+1 config for the piece's slot
            // type, matching what GetEquipResetRewardList refunds.
            var equipLevelConfig = Locator.ConfigManager.GetEquipLevel(equipConfig.Type, equipData.Level+1);
            if (!PayItemOperation(equipLevelConfig.UpgradeCost))
            {
                return false;
            }
            // The piece is rebuilt with the next level and the same entries; a new struct is
            // stored because the saved value is a copy.
            var equipSaveData = new EquipSaveData(
                equipGuid,
                equipId,
                equipData.Level + 1,
                equipData.DicEquipEntry
            );

            _equipSaveDataDic[equipSaveData.Guid] = equipSaveData;
            Locator.DataSaveManager.EquipDataSaving();
            AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EquipEnhance, 1);
            UpdateAchievementEquipTotalLevel();
            GameEventDefine.EquipInfoUpdateEvent.SendEventMessage(equipGuid);
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }

        public bool EquipAutoUpgradeOperation(string equipGuid)
        {
            EquipData equipData = GetEquipData(equipGuid);
            if (equipData == null)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            int equipId = equipData.Id;
            cfg.Equip equipConfig = Locator.ConfigManager.GetEquip(equipId);
            var levelLimit = equipConfig.LevelLimit;
            if (equipData.Level >= levelLimit)
            {
                Locator.NoticeManager.OnNotice("装备已达到最高等级");
                return false;
            }

            var equipLevelConfigNext =
                Locator.ConfigManager.GetEquipLevel(equipConfig.Type, equipData.Level + 1);
            // When even the first level is unaffordable, PayItemOperation is called only for its
            // shortage notice; its own check fails, so nothing is deducted.
            var (nextVal, _) = CheckItemEnough(equipLevelConfigNext.UpgradeCost);
            if (!nextVal)
            {
                PayItemOperation(equipLevelConfigNext.UpgradeCost);
                return false;
            }
            
            int upgradeCount = 1;
            // Pays level by level until the limit or a shortage. Example at level 3 with limit 5:
            // paying for levels 4 and 5 leaves upgradeCount at 3 when the loop ends; with only
            // level 4 affordable it stops at 2 and the decrement gives 1.
            for (; equipData.Level + upgradeCount <= levelLimit; upgradeCount++)
            {
                var equipLevelConfig =
                    Locator.ConfigManager.GetEquipLevel(equipConfig.Type, equipData.Level + upgradeCount);
                var (checkResult, _) = CheckItemEnough(equipLevelConfig.UpgradeCost);
                if (!checkResult)
                {
                    upgradeCount--;
                    break;
                }

                PayItemOperation(equipLevelConfig.UpgradeCost);
            }
            // Removes the extra step left when the loop ends at the limit: Min(3, 5 - 3) gives 2
            // in the example above.
            upgradeCount = Math.Min(upgradeCount, levelLimit - equipData.Level);

            var equipSaveData = new EquipSaveData(
                equipGuid,
                equipId,
                equipData.Level + upgradeCount,
                equipData.DicEquipEntry
            );

            _equipSaveDataDic[equipSaveData.Guid] = equipSaveData;
            Locator.DataSaveManager.EquipDataSaving();
            // The daily task gains one step per level gained, not one per button press.
            AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EquipEnhance, upgradeCount);
            UpdateAchievementEquipTotalLevel();
            GameEventDefine.EquipInfoUpdateEvent.SendEventMessage(equipGuid);
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }

        private List<cfg.TypeItemValue> GetEquipResetRewardList(string equipGuid)
        {
            var rewardList = new List<cfg.TypeItemValue>();
            EquipSaveData? equipSaveDataNullable = GetEquipSaveData(equipGuid);
            // Value is read without a HasValue check, so the guid must belong to an owned piece.
            int level = equipSaveDataNullable.Value.Level;
            cfg.Equip equipConfig =
                Locator.ConfigManager.GetEquip(equipSaveDataNullable.Value.Id);
            // Refunds the upgrade costs of levels 2 up to the current level; level 1 is free, so a
            // level-1 piece yields an empty list. A level-4 piece refunds the costs of levels 2, 3
            // and 4.
            for (var l = 2; l <= level; l++)
            {
                var equipLevelConfig = Locator.ConfigManager.GetEquipLevel(equipConfig.Type, l);
                foreach (cfg.TypeItemValue item in equipLevelConfig.UpgradeCost)
                {
                    cfg.TypeItemValue.Add(rewardList, item);
                }
            }

            return rewardList;
        }

        public bool EquipCompositeOperation(List<string> equipGuidList)
        {
            var equipId = 0;
            string tempGuid = "";
            // The first guid is the piece that gets upgraded; all later guids are materials and
            // must share its equip id. Every guid must be owned, since Value is read unchecked.
            foreach (var guid in equipGuidList)
            {
                EquipSaveData? equipSaveDataNullable = GetEquipSaveData(guid);
                if (equipId == 0)
                {
                    equipId = equipSaveDataNullable.Value.Id;
                    tempGuid = equipSaveDataNullable.Value.Guid;
                }
                else
                {
                    if (equipId != equipSaveDataNullable.Value.Id)
                    {
                        Locator.NoticeManager.OnNotice("只能选择相同的装备进行合成");
                        return false;
                    }
                }
            }

            // An empty list leaves equipId at 0 and is refused here.
            if (equipId == 0 || string.IsNullOrEmpty(tempGuid))
            {
                return false;
            }

            var equipConfig = Locator.ConfigManager.GetEquip(equipId);
            // An AdvanceId of 0 means the piece has no higher quality.
            var advancedEquipId = equipConfig.AdvanceId;
            if (advancedEquipId == 0)
            {
                Locator.NoticeManager.OnNotice("装备已到最高品质");
                return false;
            }
            var advancedEquipConfig = Locator.ConfigManager.GetEquip(advancedEquipId);
            var advanceCost = advancedEquipConfig.AdvanceCost;
            if (advanceCost.Count == 0)
            {
                Locator.NoticeManager.OnNotice("配置有误");
                return false;
            }

            // The Count of the first entry in the advanced piece's AdvanceCost is the minimum
            // number of selected pieces, counting the kept piece.
            int minCount = advanceCost[0].Count;
            if (equipGuidList.Count < minCount)
            {
                Locator.NoticeManager.OnNotice("材料数量不足");
                return false;
            }
            
            var oldEquipBackResultList = new List<cfg.TypeItemValue>();
            // Starts at 1 so the kept piece is skipped: only material pieces refund their upgrade
            // costs and are recycled.
            for (var i = 1; i < equipGuidList.Count; i++)
            {
                var itemResultList = GetEquipResetRewardList(equipGuidList[i]);
                oldEquipBackResultList.AddRange(itemResultList);
            }
            GainItemOperation(oldEquipBackResultList);

            for (var i = 1; i < equipGuidList.Count; i++)
            {
                // Recycling also unloads any equipped material piece before deleting it.
                RecycleEquipOperation(equipGuidList[i]);
            }

            EquipSaveData? firstEquipSaveDataNullable = GetEquipSaveData(tempGuid);
            // The kept piece keeps its guid, level and entries and only changes id to the advanced
            // one, so a tower wearing it keeps it.
            int level = firstEquipSaveDataNullable.Value.Level;
            var dicEquipEntry = firstEquipSaveDataNullable.Value.DicEquipEntry;
            var nextEquipSaveData = new EquipSaveData(
                tempGuid,
                equipConfig.AdvanceId,
                level,
                dicEquipEntry
            );

            _equipSaveDataDic[nextEquipSaveData.Guid] = nextEquipSaveData;
            AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EquipCompose, 1);
            Locator.DataSaveManager.EquipDataSaving();
            GameEventDefine.EquipCompositeFinishEvent.SendEventMessage();
            Locator.RedDotManager.OnEquipUpdate();
            return true;
        }
        /// <summary>
        /// 装备重置，返还升级消耗
        /// </summary>
        /// <param name="equipGuid">装备Guid</param>
        public bool EquipResetOperation(string equipGuid)
        {
            EquipData equipData = GetEquipData(equipGuid);
            if (equipData == null)
            {
                Locator.NoticeManager.OnNotice("装备数据不存在");
                return false;
            }

            // A level-1 piece has no upgrade cost to refund, so the reset is refused.
            if (equipData.Level == 1)
            {
                Locator.NoticeManager.OnNotice("装备未升级");
                return false;
            }

            // Refunds every upgrade cost from level 2 up to the current level, then stores the
            // piece back at level 1 with the same entries.
            var rewardList = GetEquipResetRewardList(equipGuid);
            GainItemOperation(rewardList);

            int equipId = equipData.Id;
            var equipSaveData = 
                new EquipSaveData(equipGuid, equipId, 1, equipData.DicEquipEntry);
            _equipSaveDataDic[equipSaveData.Guid] = equipSaveData;
            Locator.DataSaveManager.EquipDataSaving();
            // The achievement value is recomputed, but SetAchievementValueOperation only ever
            // raises it, so a reset does not lower the recorded total.
            UpdateAchievementEquipTotalLevel();
            GameEventDefine.EquipInfoUpdateEvent.SendEventMessage(equipGuid);
            return true;
        }

        private int GetEquipLoadedTotalLevel()
        {
            int totalLevel = 0;
            // Sums the levels of pieces that are currently worn; entries mapped to 0, empty keys
            // and guids no longer owned are skipped.
            foreach (var equipGuid in EquipMapSaveData.EquipTowerMap.Keys)
            {
                if (string.IsNullOrEmpty(equipGuid))
                {
                    continue;
                }
                if (!GetIsEquipEquipped(equipGuid))
                {
                    continue;
                }

                EquipData equipData = GetEquipData(equipGuid);
                if (equipData == null)
                {
                    continue;
                }

                totalLevel += equipData.Level;
            }

            Debug.Log(String.Format("装备总等级 => {0}", totalLevel));
            return totalLevel;
        }

        private void UpdateAchievementEquipTotalLevel()
        {
            // The total is passed to the set method, which keeps the highest value seen rather
            // than the current one.
            int totalLevel = GetEquipLoadedTotalLevel();
            SetAchievementValueOperation((int)GameScripts.Enum.ACHIEVEMENT_TYPE.EquipTotalLevel, totalLevel);
        }

        public bool PayEnergyOperation(int value)
        {
            // Energy is spent like any other item, and the EnergyConsume task only advances when
            // the payment succeeds.
            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();

            cfg.TypeItemValue energyItem = new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml,
                (int)GameScripts.Enum.VALUE_ITEM_TYPE.Energy, value);
            typeItemValueList.Add(energyItem);

            bool val = PayItemOperation(typeItemValueList);
            if (val)
            {
                AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EnergyConsume, value);
                return true;
            }
            return false;
        }

        // 回复体力
        public bool RecoverEnergyOperation(int value)
        {
            cfg.GlobalConfig globalConfig = Locator.ConfigManager.GetGlobalConfig();
            var itemId = (int)GameScripts.Enum.VALUE_ITEM_TYPE.Energy;
            // Recovery stops at the MaxEnergy cap and returns false when the player is already at
            // or above it.
            var count = this.GetItemValueCount(itemId);
            if (count >= globalConfig.MaxEnergy)
            {
                return false;
            }

            var maxAddCount = globalConfig.MaxEnergy - count;
            if (maxAddCount <= 0)
            {
                return false;
            }

            // Grants only up to the cap: with a max of 100, 95 held and 10 recovered, 5 is added.
            var resultAddCount = value > maxAddCount ? maxAddCount : value;

            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();

            cfg.TypeItemValue energyItem = new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml,
                (int)GameScripts.Enum.VALUE_ITEM_TYPE.Energy, resultAddCount);
            typeItemValueList.Add(energyItem);
            // Goes through GainItemOperation without notices, since recovery is not shown as a
            // reward.
            return GainItemOperation(typeItemValueList, false);
        }

        public bool BuyEnergyOperation()
        {
            // Starts with a zero-cost diamond entry, then replaces it below with the configured
            // price once the daily limit check passes.
            var diamondTypeItemValue = new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml,
                (int)GameScripts.Enum.VALUE_ITEM_TYPE.Diamond, 0);

            var globalConfig = Locator.ConfigManager.GetGlobalConfig();
            var needCost = globalConfig.DiamondPurchaseEnergyCost;
            var todayPurchasedCount = GetTodayEnergyPurchaseCount();
            // The daily limit compares today's purchase count, which is 0 when the last purchase
            // was on another day.
            if (todayPurchasedCount >= globalConfig.DiamondPurchaseEnergyCount)
            {
                Locator.NoticeManager.OnNotice("今日购买次数已达上限");
                return false;
            }

            diamondTypeItemValue = new cfg.TypeItemValue(diamondTypeItemValue.Type, diamondTypeItemValue.ItemId, needCost);
            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();
            typeItemValueList.Add(diamondTypeItemValue);
            // Diamonds are paid before energy is granted, so a failed payment grants nothing.
            if (!PayItemOperation(typeItemValueList))
            {
                return false;
            }

            var energyTypeItemValue = new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml,
                (int)GameScripts.Enum.VALUE_ITEM_TYPE.Energy, globalConfig.DiamondPurchaseEnergy);
            typeItemValueList.Clear();
            typeItemValueList.Add(energyTypeItemValue);
            // The bought energy is not limited by MaxEnergy, unlike RecoverEnergyOperation.
            var value = GainItemOperation(typeItemValueList);
            if (value)
            {
                EnergyBuyCountIncrease();
                AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE.EnergyPurchase, 1);
                return true;
            }

            return false;
        }

        private void EnergyBuyCountIncrease()
        {
            // Reads today's count rather than the raw stored value, so a purchase on a new day
            // stores 1 and then moves the timestamp to now.
            int todayEnergyPurchaseCount = GetTodayEnergyPurchaseCount();
            todayEnergyPurchaseCount++;
            SetCommonValueOperation(
                (int)GameScripts.Enum.COMMON_VALUE_TYPE.EnergyBuyCount, todayEnergyPurchaseCount);
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.EnergyBuyTime, GameUtils.GetUnixTimestamp());
        }

        public bool SetTimestampOperation(int key, long value)
        {
            // Values are stored as strings, which GetTimestampValue parses back with
            // long.TryParse; each write is saved at once.
            TimestampSaveData.Dic[key] = value.ToString();
            Locator.DataSaveManager.TimestampSaveDataSaving();
            return true;
        }

        public bool SetCommonValueOperation(int key, int value)
        {
            // Each write saves the whole common value data at once.
            CommonValueSaveData.Dic[key] = value;
            Locator.DataSaveManager.CommonValueSaveDataSaving();
            return true;
        }

        // 每日任务

        /// <summary>
        /// 检测是否跨天重置数据
        /// </summary>
        public bool ResetDailyTaskOperation()
        {
            // Returns false when the reset has already happened today. Otherwise it records now as
            // the refresh time and replaces both dictionaries, so all task progress and claimed
            // states start over.
            var time =
                GameUtils.FromUnixTimestamp(
                    Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyTaskRefresh));
            var today = DateTime.Today;
            if (time.Date == today.Date)
            {
                return false;
            }

            var timestamp = GameUtils.GetUnixTimestamp();
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyTaskRefresh, timestamp);

            _dailyTaskSaveData.Dic = new Dictionary<int, int>();
            _dailyTaskSaveData.StateDic = new Dictionary<int, int>();
            Locator.DataSaveManager.DailyTaskSaveDataSaving();

            return true;
        }

        public bool AddDailyTaskValueOperation(GameScripts.Enum.TASK_TYPE taskType, int value)
        {
            // The reset runs first so progress added on a new day is not merged into yesterday's
            // totals.
            ResetDailyTaskOperation();
            if (DailyTaskSaveData.Dic.ContainsKey((int)taskType))
            {
                DailyTaskSaveData.Dic[(int)taskType] = DailyTaskSaveData.Dic[(int)taskType] + value;
            }
            else
            {
                DailyTaskSaveData.Dic[(int)taskType] = value;
            }

            Locator.DataSaveManager.DailyTaskSaveDataSaving();
            Locator.RedDotManager.OnDailyTaskUpdate();
            return true;
        }

        private bool SetDailyTaskPickedOperation(int taskId)
        {
            // The reset runs first here too, so a claim made just after the day changes lands in
            // the new day's data.
            ResetDailyTaskOperation();
            DailyTaskSaveData.StateDic[taskId] = (int)GameScripts.Enum.DAILY_TASK_STATE.PICKED;
            Locator.DataSaveManager.DailyTaskSaveDataSaving();
            return true;
        }

        public bool PickDailyTaskRewardOperation(int taskId)
        {
            // Only an entry already marked PICKED blocks a claim.
            if (DailyTaskSaveData.StateDic.ContainsKey(taskId) &&
                DailyTaskSaveData.StateDic[taskId] == (int)GameScripts.Enum.DAILY_TASK_STATE.PICKED)
            {
                Locator.NoticeManager.OnNotice("任务奖励已领取");
                return false;
            }

            // The reward comes from the task's config, assembled into a fresh list before it is
            // granted.
            cfg.DailyTask dailyTaskConfig = Locator.ConfigManager.GetDailyTask(taskId);
            List<cfg.TypeItemValue> itemValueList = new List<cfg.TypeItemValue>();
            foreach (cfg.TypeItemValue item in dailyTaskConfig.RewardList)
            {
                cfg.TypeItemValue.Add(itemValueList, item);
            }

            GainItemOperation(itemValueList);
            // The claimed state is saved after the reward is granted.
            SetDailyTaskPickedOperation(taskId);
            Locator.RedDotManager.OnDailyTaskUpdate();
            GameEventDefine.DailyTaskRewardPickEvent.SendEventMessage(taskId);
            return true;
        }

        /// <summary>
        /// 检测是否跨天重置数据
        /// </summary>
        public bool ResetDailyRefreshOperation()
        {
            // The same day-change check as the daily tasks, but on the DailyRefresh timestamp and
            // one dictionary.
            var time =
                GameUtils.FromUnixTimestamp(
                    Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyRefresh));
            var today = DateTime.Today;
            if (time.Date == today.Date)
            {
                return false;
            }

            var timestamp = GameUtils.GetUnixTimestamp();
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyRefresh, timestamp);

            _dailyRefreshSaveData.Dic = new Dictionary<int, int>();
            Locator.DataSaveManager.DailyRefreshSaveDataSaving();

            return true;
        }

        public bool AddDailyRefreshValueOperation(int key)
        {
            ResetDailyRefreshOperation();
            // TryAdd only inserts, so a key stays at 1 however often it is added on the same day;
            // it acts as a once-per-day flag.
            DailyRefreshSaveData.Dic.TryAdd(key, 1);
            Locator.DataSaveManager.DailyRefreshSaveDataSaving();
            Locator.RedDotManager.OnDailyRefreshUpdate();
            return true;
        }

        /// <summary>
        /// 检测是否跨天重置数据
        /// </summary>
        public bool ResetAdvWatchOperation()
        {
            // Clears the watch counts when the AdvWatch timestamp is from another day and records
            // now as the reset time.
            var time =
                GameUtils.FromUnixTimestamp(
                    Locator.DataManager.GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.AdvWatch));
            var today = DateTime.Today;
            if (time.Date == today.Date)
            {
                return false;
            }

            var timestamp = GameUtils.GetUnixTimestamp();
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.AdvWatch, timestamp);

            _advWatchSaveData.Dic = new Dictionary<int, int>();
            Locator.DataSaveManager.AdvWatchSaveDataSaving();

            return true;
        }

        public bool AddAdvWatchValueOperation(int key)
        {
            ResetAdvWatchOperation();
            // A first watch of the day inserts 1; later watches increment the existing count.
            if (!(AdvWatchSaveData.Dic.TryAdd(key, 1)))
            {
                AdvWatchSaveData.Dic[key]++;
            }

            Locator.DataSaveManager.AdvWatchSaveDataSaving();
            GameEventDefine.AddAdvWatchValueEvent.SendEventMessage(key);
            return true;
        }

        public void GmSetLastDailyLoginIdOperation(int day)
        {
            // Sets the last claimed day directly and saves, without touching the claim timestamp
            // or cumulative count.
            _dailyLoginSaveData.LastLoginDay = day;
            Locator.DataSaveManager.DailyLoginSaveDataSaving();
            Locator.RedDotManager.OnDaySigninUpdate();
        }

        public bool DailyLoginOperation()
        {
            // One claim per day, decided by the DailyLogin timestamp's date.
            if (GetIsTodayLoginRewardPicked())
            {
                Locator.NoticeManager.OnNotice("今日已签到");
                return false;
            }

            // The id is computed before the timestamp is updated, so GetTodayDailyLoginId still
            // sees today as unclaimed and returns the next id.
            this._dailyLoginSaveData.LastLoginDay = GetTodayDailyLoginId();
            this._dailyLoginSaveData.CumulativeCount++;

            // The reward comes from the config of the day being claimed.
            cfg.DailyLogin dailyLoginConfig = Locator.ConfigManager.GetDailyLogin(this._dailyLoginSaveData.LastLoginDay);
            List<cfg.TypeItemValue> itemValueList = new List<cfg.TypeItemValue>();
            foreach (cfg.TypeItemValue item in dailyLoginConfig.RewardList)
            {
                cfg.TypeItemValue.Add(itemValueList, item);
            }

            GainItemOperation(itemValueList);
            // Setting the timestamp to now is what makes the later checks report today's reward as
            // taken.
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.DailyLogin, GameUtils.GetUnixTimestamp());
            Locator.DataSaveManager.DailyLoginSaveDataSaving();
            GameEventDefine.DailyLoginUpdateEvent.SendEventMessage(_dailyLoginSaveData.LastLoginDay);
            Locator.RedDotManager.OnDaySigninUpdate();
            return true;
        }

        private bool GetIsDailyLoginCumulativeReset()
        {
            // True only when every configured cumulative box is picked; an empty config list also
            // yields true.
            List<cfg.DailyLoginCumulative> configList = Locator.ConfigManager.GetDailyLoginCumulativeList();
            foreach (cfg.DailyLoginCumulative item in configList)
            {
                if (!GetIsCumulativeRewardPicked(item.Id))
                {
                    return false;
                }
            }

            return true;
        }

        private bool ResetDailyLoginCumulative()
        {
            // Clears the count and all box states in memory; the caller saves afterwards.
            _dailyLoginSaveData.CumulativeCount = 0;
            _dailyLoginSaveData.CumulativeBoxStateDic = new Dictionary<int, bool>();
            return true;
        }

        public bool DailyLoginCumulativeOperation(int id)
        {
            if (GetIsCumulativeRewardPicked(id))
            {
                Locator.NoticeManager.OnNotice("累计奖励已经领取");
                return false;
            }

            var dailyLoginCumulativeCount = Locator.DataManager.GetDailyLoginCumulativeCount();
            var dailyLoginCumulative = Locator.ConfigManager.GetDailyLoginCumulative(id);
            // A box can be claimed once the number of days claimed in this cycle reaches the box's
            // required count.
            if (dailyLoginCumulativeCount < dailyLoginCumulative.Count)
            {
                Locator.NoticeManager.OnNotice("累计签到未达成");
                return false;
            }

            // The box is marked picked before the reward is granted and before the reset check, so
            // the box just claimed counts toward "all picked".
            this._dailyLoginSaveData.CumulativeBoxStateDic[id] = true;
            cfg.DailyLoginCumulative dailyLoginCumulativeConfig = Locator.ConfigManager.GetDailyLoginCumulative(id);
            List<cfg.TypeItemValue> itemValueList = new List<cfg.TypeItemValue>();
            foreach (cfg.TypeItemValue item in dailyLoginCumulativeConfig.RewardList)
            {
                cfg.TypeItemValue.Add(itemValueList, item);
            }

            GainItemOperation(itemValueList);
            // When the last box of a cycle is claimed, the count and box states restart so the
            // next cycle begins at 0.
            if (GetIsDailyLoginCumulativeReset())
            {
                ResetDailyLoginCumulative();
            }

            Locator.DataSaveManager.DailyLoginSaveDataSaving();
            GameEventDefine.DailyLoginCumulativeUpdateEvent.SendEventMessage(id);
            Locator.RedDotManager.OnDaySigninUpdate();
            return true;
        }

        // 成就

        public bool AddAchievementValueOperation(int achievementType, int value)
        {
            // Adds to a running total, starting missing types at 0, then re-checks completion for
            // that type.
            if (!this._achievementSaveData.Dic.ContainsKey(achievementType))
            {
                this._achievementSaveData.Dic[achievementType] = 0;
            }

            this._achievementSaveData.Dic[achievementType] += value;
            CheckAchievementState(achievementType);
            Locator.DataSaveManager.AchievementDataSaving();
            return true;
        }

        public bool SetAchievementValueOperation(int achievementType, int value)
        {
            // Keeps the maximum: the value is only replaced, checked and saved when it exceeds the
            // stored one, and the method returns false otherwise.
            if (!this._achievementSaveData.Dic.ContainsKey(achievementType))
            {
                this._achievementSaveData.Dic[achievementType] = 0;
            }

            if (value > this._achievementSaveData.Dic[achievementType])
            {
                this._achievementSaveData.Dic[achievementType] = value;
                CheckAchievementState(achievementType);
                Locator.DataSaveManager.AchievementDataSaving();
                return true;
            }

            return false;
        }

        public bool CheckAchievementState(int achievementType)
        {
            // Checks every configured achievement of this type.
            var achievementList = Locator.ConfigManager.GetAchievementList()
                .FindAll((achievement) => achievement.Type == achievementType);
            foreach (var achievement in achievementList)
            {
                // Skips achievements already COMPLETE, so each one is unlocked and announced only
                // once.
                if (!_achievementSaveData.StateDic.ContainsKey(achievement.Id) ||
                    (_achievementSaveData.StateDic.ContainsKey(achievement.Id) &&
                     _achievementSaveData.StateDic[achievement.Id] !=
                     Convert.ToInt32(GameScripts.Enum.ACHIEVEMENT_STATE.COMPLETE)))
                {
                    bool isUnlock = GameScripts.GameFunc.CollectionFunc.GetIsAchievementUnlock(achievement.Id);
                    if (isUnlock)
                    {
                        this._achievementSaveData.StateDic[achievement.Id] =
                            Convert.ToInt32(GameScripts.Enum.ACHIEVEMENT_STATE.COMPLETE);
                        // The unlock is recorded in any case, but the notice is shown only when
                        // the Achievement function is open.
                        if (GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Achievement))
                        {
                            Locator.NoticeManager.OnNotice(
                                $"解锁成就<color=#00B416>{achievement.Name}</color>");
                        }
                    }
                }
            }

            return true;
        }


        // 图鉴
        public bool AddGalleryValueOperation(int monsterId, int value)
        {
            // Adds to the kill count of one monster and saves; gallery unlocks are decided
            // separately by CheckGalleryState.
            if (!_gallerySaveData.Dic.ContainsKey(monsterId))
            {
                _gallerySaveData.Dic[monsterId] = 0;
            }

            _gallerySaveData.Dic[monsterId] += value;
            Locator.DataSaveManager.GalleryDataSaving();
            return true;
        }

        public bool CheckGalleryState()
        {
            List<cfg.Gallery> galleryList = Locator.ConfigManager.GetGalleryList();
            // Scans the whole gallery config and unlocks each entry not yet unlocked whose monster
            // kill count reaches its KillCount.
            foreach (cfg.Gallery gallery in galleryList)
            {
                if (!_gallerySaveData.StateDic.ContainsKey(gallery.Id) ||
                    (_gallerySaveData.StateDic.ContainsKey(gallery.Id) &&
                     _gallerySaveData.StateDic[gallery.Id] !=
                     Convert.ToInt32(GameScripts.Enum.GALLERY_STATE.UNLOCK)))
                {
                    if (GetGalleryValue(gallery.Id) >= gallery.KillCount)
                    {
                        _gallerySaveData.StateDic[gallery.Id] =
                            Convert.ToInt32(GameScripts.Enum.GALLERY_STATE.UNLOCK);
                        // As with achievements, the state is recorded in any case and the notice
                        // only appears when the Gallery function is open.
                        if (GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Gallery))
                        {
                            Locator.NoticeManager.OnNotice(
                                $"解锁成就<color=#00B416>{gallery.Name}</color>");
                        }
                    }
                }
            }

            // Saves even when nothing was unlocked.
            Locator.DataSaveManager.GalleryDataSaving();
            return true;
        }

        // 扫荡

        public bool SweepStageOperation(int stageId)
        {
            // Sweeping requires the Sweep function to be open and the stage to have been cleared
            // at ThreeStar or higher; otherwise it returns false with no notice.
            var isFuncOpen = GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Sweep);
            var isUnlock = (GameScripts.Enum.STAGE_STATE)(GetStageSaveData(stageId).State) >=
                           GameScripts.Enum.STAGE_STATE.ThreeStar;
            if (!(isFuncOpen && isUnlock))
            {
                return false;
            }

            // The config's SweepReward list is copied first so that adding the random rewards does
            // not change the config.
            List<cfg.TypeItemValue> allReward = new List<cfg.TypeItemValue>(Locator.ConfigManager.GetStage(stageId).SweepReward);
            List<cfg.TypeItemValue> randomReward = GameScripts.GameFunc.StageFunc.GetSweepRandomRewardList(stageId);
            allReward.AddRange(randomReward);
            // Granted without item notices, because PopRewardView shows the whole reward at once.
            GainItemOperation(allReward, false);
            GameScripts.GameFunc.CommonFunc.PopRewardView(allReward);
            return true;
        }

        // 选择卡使用

        public bool UseSelectedPackage(int itemId, int rewardItemId)
        {
            List<cfg.TypeItemValue> costList = new List<cfg.TypeItemValue>();
            // One of the selection package item is paid before the package config is checked, so a
            // missing package config still uses up the item.
            costList.Add(new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml, itemId, 1));
            var isPaySuccess = PayItemOperation(costList);
            if (!isPaySuccess)
            {
                return false;
            }

            var package = Locator.ConfigManager.GetPackage(itemId);
            if (package == null)
            {
                return false;
            }

            List<cfg.TypeItemValue> gainList = new List<cfg.TypeItemValue>();

            // Takes the first content entry whose ItemId matches the choice; when none matches,
            // the list stays empty and nothing is granted.
            foreach (cfg.TypeItemValue item in package.ContentList)
            {
                if (rewardItemId == item.ItemId)
                {
                    gainList.Add(item);
                    break;
                }
            }


            GainItemOperation(gainList, false);
            GameScripts.GameFunc.CommonFunc.PopRewardView(gainList);
            return true;
        }

        // 随机卡包使用
        public bool UseRandomPackage(int itemId)
        {
            List<cfg.TypeItemValue> costList = new List<cfg.TypeItemValue>();
            // One package item is paid first, then a single random draw is made from the package's
            // RandomContentList.
            costList.Add(new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.Noraml, itemId, 1));
            var isPaySuccess = PayItemOperation(costList);
            if (!isPaySuccess)
            {
                return false;
            }

            var package = Locator.ConfigManager.GetPackage(itemId);
            if (package == null)
            {
                return false;
            }

            // Draws once, since the package item being used is a single unit.
            List<cfg.TypeItemValue> gainList =
                GameScripts.GameFunc.CommonFunc.GetRandomItems(package.RandomContentList, 1);

            GainItemOperation(gainList, false);
            GameScripts.GameFunc.CommonFunc.PopRewardView(gainList);
            return true;
        }

        // 商店
        public bool ShopItemListRefreshOperation()
        {
            // The new offers fully replace the old dictionary, so purchase states from before the
            // refresh are dropped.
            var shopItemList = GameScripts.GameFunc.ShopFunc.GetRandomShopItemSaveDataList();
            _shopItemSaveDataDic = new Dictionary<int, ShopItemSaveData>();
            foreach (var item in shopItemList)
            {
                _shopItemSaveDataDic[item.Id] = item;
            }

            var timestamp = GameUtils.GetUnixTimestamp();
            // Records the refresh time so GetShopItemSaveDataList will not refresh again today.
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.ShopRefresh, timestamp);
            Locator.DataSaveManager.ShopDataSaving();

            GameEventDefine.ShopRefreshEvent.SendEventMessage();
            return true;
        }

        public bool ShopItemBuyOperation(int shopItemId)
        {
            if (!_shopItemSaveDataDic.ContainsKey(shopItemId))
            {
                Locator.NoticeManager.OnNotice("商品不存在");
                return false;
            }

            var shopItemSaveData = _shopItemSaveDataDic[shopItemId];
            // The price comes from the saved offer, while the currency type and the item granted
            // come from the shop config.
            var shopItemConfig = Locator.ConfigManager.GetShopItem(shopItemId);
            List<cfg.TypeItemValue> costList = new List<cfg.TypeItemValue>();
            costList.Add(new cfg.TypeItemValue(shopItemConfig.CostItem.Type, shopItemConfig.CostItem.ItemId,
                shopItemSaveData.Price));
            if (!PayItemOperation(costList))
            {
                return false;
            }

            List<cfg.TypeItemValue> gainList = new List<cfg.TypeItemValue>();
            gainList.Add(shopItemConfig.GainItem);

            GainItemOperation(gainList);

            // The offer is marked SOLD after the item is granted and written back, since the saved
            // offer is changed on a local copy.
            shopItemSaveData.State = (int)GameScripts.Enum.SHOP_ITEM_STATE.SOLD;
            _shopItemSaveDataDic[shopItemId] = shopItemSaveData;
            Locator.DataSaveManager.ShopDataSaving();

            GameEventDefine.ShopItemBuyEvent.SendEventMessage(shopItemId);
            return true;
        }

        // 奇物宝记

        public bool GainTreasureCollectionOperation(cfg.TypeItemValue typeItemValue)
        {
            // Treasure collections are counted in their own dictionary, separate from value items;
            // a first copy starts a new entry.
            if (_treasureSaveData.TreasureCountDic.ContainsKey(typeItemValue.ItemId))
            {
                _treasureSaveData.TreasureCountDic[typeItemValue.ItemId] += typeItemValue.Count;
            }
            else
            {
                _treasureSaveData.TreasureCountDic[typeItemValue.ItemId] = typeItemValue.Count;
            }

            Locator.DataSaveManager.TreasureSaveDataSaving();
            Locator.RedDotManager.OnTreasureUpdate();
            return true;
        }

        public bool CheckTreasureCollectionCount(List<cfg.TypeItemValue> typeItemValueList)
        {
            // Every entry must be owned in at least its Count; a missing collection fails the
            // check.
            foreach (cfg.TypeItemValue item in typeItemValueList)
            {
                if (!_treasureSaveData.TreasureCountDic.ContainsKey(item.ItemId))
                {
                    return false;
                }

                if (_treasureSaveData.TreasureCountDic[item.ItemId] < item.Count)
                {
                    return false;
                }
            }

            return true;
        }

        public bool ConsumeTreasureCollectionOperation(List<cfg.TypeItemValue> typeItemValueList)
        {
            if (!CheckTreasureCollectionCount(typeItemValueList))
            {
                return false;
            }

            foreach (cfg.TypeItemValue item in typeItemValueList)
            {
                // After the check, deductions cannot go below zero; entries that reach 0 are
                // removed, so owned collections never show a zero count.
                _treasureSaveData.TreasureCountDic[item.ItemId] -= item.Count;
                if (_treasureSaveData.TreasureCountDic[item.ItemId] == 0)
                {
                    _treasureSaveData.TreasureCountDic.Remove(item.ItemId);
                }
            }

            Locator.DataSaveManager.TreasureSaveDataSaving();
            Locator.RedDotManager.OnTreasureUpdate();
            return true;
        }

        public bool TreasureHuntOperation(int count)
        {
            // Refuses when fewer draws remain today than requested, before anything is paid.
            if (GameScripts.GameFunc.CollectionFunc.GetTodayLeftTreasureHuntCount() < count)
            {
                return false;
            }

            var treasureBaseConfig = Locator.ConfigManager.GetTreasureBase();
            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();
            // The cost of all draws is paid up front as a single entry, DrawCost.Mul(count).
            typeItemValueList.Add(treasureBaseConfig.DrawCost.Mul(count));
            if (!PayItemOperation(typeItemValueList))
            {
                return false;
            }

            List<cfg.TypeItemValue> getItemValueList = new List<cfg.TypeItemValue>();

            for (var l = 0; l < count; l++)
            {
                // The pity counter is read again on each draw, so values written by earlier draws
                // in the same batch carry forward.
                int pityCount = GetCommonValue((int)GameScripts.Enum.COMMON_VALUE_TYPE.TreasureHuntGuaranteeCount);
                Debug.Log($"保底次数：{pityCount}");
                pityCount++;

                int treasureId;
                // A draw reaching PityCount comes from the pity library. With PityCount 10 and a
                // stored 8, the first draw makes 9 and draws normally; the second makes 10 and
                // draws from the pity library.
                if (pityCount < treasureBaseConfig.PityCount)
                {
                    // 不触发保底
                    treasureId = GameScripts.GameFunc.TreasureFunc.GetRandomTreasureId(null);
                }
                else
                {
                    // 触发保底
                    treasureId = GameScripts.GameFunc.TreasureFunc.GetRandomTreasureId(treasureBaseConfig.PityLibraryId);
                }

                var treasureRewardConfig = Locator.ConfigManager.GetTreasureReward(treasureId);
                // Any result from the pity library, including a lucky normal draw, resets the
                // counter to 0; otherwise the incremented count is stored.
                if (treasureRewardConfig.LibraryId == treasureBaseConfig.PityLibraryId)
                {
                    SetCommonValueOperation(
                        (int)GameScripts.Enum.COMMON_VALUE_TYPE.TreasureHuntGuaranteeCount, 0);
                }
                else
                {
                    SetCommonValueOperation(
                        (int)GameScripts.Enum.COMMON_VALUE_TYPE.TreasureHuntGuaranteeCount, pityCount);
                }

                getItemValueList.AddRange(treasureRewardConfig.RewardList);
            }


            // Records the draw time together with the new daily total, then grants all results at
            // once without notices.
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.TreasureHuntCount,
                GameUtils.GetUnixTimestamp());
            int todayDrawCount = GetCommonValue((int)GameScripts.Enum.COMMON_VALUE_TYPE.TreasureHuntCount);
            SetCommonValueOperation(
                (int)GameScripts.Enum.COMMON_VALUE_TYPE.TreasureHuntCount, todayDrawCount + count);
            GainItemOperation(getItemValueList, false);
            GameEventDefine.TreasureHuntEvent.SendEventMessage();
            GameScripts.GameFunc.CommonFunc.PopRewardView(getItemValueList);
            return true;
        }

        public bool ActiveTreasureCollectionOperation(int collectionId)
        {
            // Refuses a collection that is already active, before any copy is spent.
            if (_treasureSaveData.TreasureCollectionDic.ContainsKey(collectionId))
            {
                Locator.NoticeManager.OnNotice("已激活");
                return false;
            }

            var treasureCollectionTypeValue = new cfg.TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.TreasureCollection, collectionId, 1);

            List<cfg.TypeItemValue> typeItemValueList = new List<cfg.TypeItemValue>();
            typeItemValueList.Add(treasureCollectionTypeValue);
            // Activation spends one owned copy; without one, ConsumeTreasureCollectionOperation
            // fails and nothing changes.
            if (!ConsumeTreasureCollectionOperation(typeItemValueList))
            {
                return false;
            }

            // After marking the collection active, bonds are re-checked because this collection
            // may complete one.
            _treasureSaveData.TreasureCollectionDic[collectionId] = 1;
            CheckTreasureBondActiveOperation();
            GameEventDefine.TreasureCollectionUnlockEvent.SendEventMessage(collectionId);
            Locator.DataSaveManager.TreasureSaveDataSaving();
            return true;
        }

        public bool CheckTreasureBondRelationshipIsFull(List<int> relationship)
        {
            // A bond relationship is full only when every collection id in it is active; an empty
            // relationship counts as full.
            foreach (var collectionId in relationship)
            {
                if (!_treasureSaveData.TreasureCollectionDic.ContainsKey(collectionId))
                {
                    return false;
                }
            }

            return true;
        }

        public bool CheckTreasureBondActiveOperation()
        {
            foreach (var bondId in Locator.ConfigManager.GetTreasureBondIdList())
            {
                // Only bonds not yet active are checked, each against the relationship of its
                // level-1 config; a newly active bond starts at Exp 0, level 1.
                if (!_treasureSaveData.TreasureBondDic.ContainsKey(bondId))
                {
                    var relationship = Locator.ConfigManager.GetTreasureBond(bondId, 1).Relationship;
                    if (CheckTreasureBondRelationshipIsFull(relationship))
                    {
                        _treasureSaveData.TreasureBondDic[bondId] =
                            new TreasureBondSaveData(bondId, 0, 1);
                    }
                }
            }

            Locator.DataSaveManager.TreasureSaveDataSaving();
            return true;
        }

        public bool TreasureBondAddExpOperation(int bondId, List<cfg.TypeItemValue> consumeList)
        {
            // The collections are spent first; the experience gained is computed from the same
            // list and added to the bond, which must already be active.
            if (!ConsumeTreasureCollectionOperation(consumeList))
            {
                return false;
            }

            var gainExp = GameScripts.GameFunc.CollectionFunc.GetTreasureCollectionExp(consumeList);
            var treasureBondSaveData = _treasureSaveData.TreasureBondDic[bondId];
            treasureBondSaveData.Exp += gainExp;
            _treasureSaveData.TreasureBondDic[bondId] = treasureBondSaveData;
            GameEventDefine.TreasureCollectionUpgradeEvent.SendEventMessage(bondId);
            Locator.DataSaveManager.TreasureSaveDataSaving();
            return true;
        }

        public bool IsTreasureBondUpgradeConsumeValid(int bondId, List<cfg.TypeItemValue> consumeList)
        {
            // The bond's current-level config lists the required qualities. Each consumed entry
            // counts as one toward its collection's quality, whatever its Count.
            var treasureBondSaveData = _treasureSaveData.TreasureBondDic[bondId];

            var treasureBondConfig = Locator.ConfigManager.GetTreasureBond(bondId, treasureBondSaveData.Level);
            var resultCostTemp = new Dictionary<int, int>();
            foreach (cfg.TypeItemValue item in consumeList)
            {
                var quality =
                    Locator.ConfigManager.GetTreasureCollection(item.ItemId).Quality;
                if (!resultCostTemp.TryAdd(quality, 1))
                {
                    resultCostTemp[quality]++;
                }
            }

            // Every core requirement must be met: for each quality, at least Count entries of that
            // quality must have been offered.
            foreach (cfg.ItemValue item in treasureBondConfig.Core)
            {
                var quality = item.ItemId;
                var count = item.Count;
                resultCostTemp.TryGetValue(quality, out int addedCount);
                if (addedCount < count)
                {
                    return false;
                }
            }

            return true;
        }

        public bool TreasureBondUpgradeOperation(int bondId, List<cfg.TypeItemValue> consumeList)
        {
            // The quality check comes before the collections are spent, so an invalid selection
            // consumes nothing.
            if (!IsTreasureBondUpgradeConsumeValid(bondId, consumeList))
            {
                Locator.NoticeManager.OnNotice("道具数量不足");
                return false;
            }

            if (!ConsumeTreasureCollectionOperation(consumeList))
            {
                return false;
            }

            var treasureBondSaveData = _treasureSaveData.TreasureBondDic[bondId];

            var treasureBondConfig = Locator.ConfigManager.GetTreasureBond(bondId, treasureBondSaveData.Level);
            // Leftover experience carries into the next level. Example: 120 Exp against a 100
            // threshold at level 2 becomes level 3 with 20 Exp.
            var remainExp = treasureBondSaveData.Exp - treasureBondConfig.Exp;
            treasureBondSaveData.Level++;
            treasureBondSaveData.Exp = remainExp;
            _treasureSaveData.TreasureBondDic[bondId] = treasureBondSaveData;
            GameEventDefine.TreasureCollectionUpgradeEvent.SendEventMessage(bondId);
            Locator.DataSaveManager.TreasureSaveDataSaving();
            return true;
        }

        public bool ActivateTripleSpeedOperation(int value)
        {
            long endTimestamp = GetTimestampValue((int)GameScripts.Enum.TIMESTAMP_TYPE.TripleSpeed);
            long nowTimestamp = GameUtils.GetUnixTimestamp();
            // Extra time is added to whichever is later, the stored end or now. Example: end 1000,
            // now 1200, value 300 gives 1500; an end of 2000 instead gives 2300.
            if (endTimestamp < nowTimestamp)
            {
                endTimestamp = nowTimestamp;
            }

            endTimestamp = endTimestamp + value;
            SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.TripleSpeed, endTimestamp);
            return true;
        }

        public bool UseGiftCodeOperation(string key)
        {
            // A redeemed code is refused before its config is even looked up.
            if (GetIsGiftUsed(key))
            {
                Locator.NoticeManager.OnNotice("兑换码已使用");
                return false;
            }

            var giftEntryConfig = Locator.ConfigManager.GetGiftEntry(key);
            if (giftEntryConfig == null)
            {
                Locator.NoticeManager.OnNotice("兑换码不存在");
                return false;
            }

            // The expiry text must match the format exactly, or DateTime.ParseExact throws. The
            // result is compared with local DateTime.Now.
            var dateTime = DateTime.ParseExact(giftEntryConfig.ValidTime, "yyyy/M/d/H/m", null);
            if (DateTime.Now > dateTime)
            {
                Locator.NoticeManager.OnNotice("兑换码失效");
                return false;
            }

            GainItemOperation(giftEntryConfig.RewardList);

            // The code is marked used only after its rewards are granted, then saved.
            _giftSaveData.Dic[key] = true;
            Locator.DataSaveManager.GiftDataSaving();
            return true;
        }
    }
}
