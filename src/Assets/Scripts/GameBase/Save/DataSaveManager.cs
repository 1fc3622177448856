/*
 * Holds the game's save sections in memory and persists them through
 * ToolBox.Serialization.DataSerializer, with one string key per section. Init loads every section
 * with TryLoad and falls back to a newly built default for any key that fails. Each ...Saving
 * method passes the section currently held by Locator.DataManager to Save under its key, then
 * starts a short delay. Update must be called every frame with the elapsed time; it counts that
 * delay down and calls SaveDataFile when it runs out. Several Saving calls made within the delay
 * therefore collapse into a single SaveDataFile call.
 */
using System.Collections.Generic;
using GameScripts.GameData;
using UnityEngine;

namespace GameBase
{
    public class DataSaveManager
    {
        /// <summary>
        /// Set by ToSave and cleared by Saving; while it is false, Update returns at once.
        /// </summary>
        private bool _isToSave = false;
        
        private PlayerSaveData _playerSaveData;
        /// <summary>
        /// This field and every one below it stays null until Init has run LoadData.
        /// </summary>
        public PlayerSaveData PlayerSaveData => _playerSaveData;

        private List<PlotSaveData> _plotSaveDataList;
        /// <summary>
        /// The list getters return the loaded list object itself, so a change made through one
        /// caller is seen by every other caller.
        /// </summary>
        public List<PlotSaveData> PlotSaveDataList => _plotSaveDataList;

        private List<TowerSaveData> _towerSaveDataList;
        public List<TowerSaveData> TowerSaveDataList => _towerSaveDataList;

        private List<ItemSaveData> _itemSaveDataList;
        public List<ItemSaveData> ItemSaveDataList => _itemSaveDataList;

        private List<StageSaveData> _stageSaveDataList;
        public List<StageSaveData> StageSaveDataList => _stageSaveDataList;

        private List<CoreTechSaveData> _coreTechSaveDataList;
        public List<CoreTechSaveData> CoreTechSaveDataList => _coreTechSaveDataList;

        private List<TowerTechSaveData> _towerTechSaveDataList;
        public List<TowerTechSaveData> TowerTechSaveDataList => _towerTechSaveDataList;

        private List<EquipSaveData> _equipSaveDataList;
        public List<EquipSaveData> EquipSaveDataList => _equipSaveDataList;

        private List<ShopItemSaveData> _shopItemSaveDataList;
        public List<ShopItemSaveData> ShopItemSaveDataList => _shopItemSaveDataList;

        private EquipMapSaveData _equipMapSaveData;
        public EquipMapSaveData EquipMapSaveData => _equipMapSaveData;

        private TimestampSaveData _timestampSaveData;
        public TimestampSaveData TimestampSaveData => _timestampSaveData;

        private CommonValueSaveData _commonValueSaveData;
        public CommonValueSaveData CommonValueSaveData => _commonValueSaveData;

        private DailyTaskSaveData _dailyTaskSaveData;
        public DailyTaskSaveData DailyTaskSaveData => _dailyTaskSaveData;

        private DailyRefreshSaveData _dailyRefreshSaveData;
        public DailyRefreshSaveData DailyRefreshSaveData => _dailyRefreshSaveData;

        private DailyLoginSaveData _dailyLoginSaveData;
        public DailyLoginSaveData DailyLoginSaveData => _dailyLoginSaveData;

        private AchievementSaveData _achievementSaveData;
        public AchievementSaveData AchievementSaveData => _achievementSaveData;

        private GallerySaveData _gallerySaveData;
        public GallerySaveData GallerySaveData => _gallerySaveData;

        private TreasureSaveData _treasureSaveData;
        public TreasureSaveData TreasureSaveData => _treasureSaveData;

        private EndlessSaveData _endlessSaveData;
        public EndlessSaveData EndlessSaveData => _endlessSaveData;
        
        private AdvWatchSaveData _advWatchSaveData;
        public AdvWatchSaveData AdvWatchSaveData => _advWatchSaveData;
        
        private GiftSaveData _giftSaveData;
        public GiftSaveData GiftSaveData => _giftSaveData;

        /// <summary>
        /// These strings are the storage keys used for both TryLoad and Save. They must stay
        /// exactly as written, spelling and case included, or data stored under the old key will no
        /// longer be found and LoadData will fall back to a default.
        /// </summary>
        private const string PLAYER_SAVE_DATA = "PLAYER_SAVE_DATA";
        private const string PLOT_SAVE_DATA = "PLOT_SAVE_DATA";
        private const string TOWER_SAVE_DATA = "TOWER_SAVE_DATA";
        private const string ITEM_SAVE_DATA = "ITEM_SAVE_DATA";
        private const string STAGE_SAVE_DATA = "STAGE_SAVE_DATA";
        private const string CORE_TECH_SAVE_DATA = "CORE_TECH_SAVE_DATA";
        private const string TOWER_TECH_SAVE_DATA = "TOWER_TECH_SAVE_DATA";
        private const string EQUIP_SAVE_DATA = "EQUIP_SAVA_DATA";
        private const string EQUIP_MAP_SAVE_DATA = "EQUIP_MAP_SAVA_DATA";
        private const string TIMESTAMP_SAVE_DATA = "TIMESTAMP_SAVE_DATA";
        private const string COMMON_VALUE_SAVE_DATA = "COMMON_VALUE_SAVE_DATA";
        private const string DAILY_TASK_SAVE_DATA = "DAILY_TASK_SAVE_DATA";
        private const string DAILY_REFRESH_SAVE_DATA = "DAILY_REFRESH_SAVE_DATA";
        private const string DAILY_LOGIN_SAVE_DATA = "DAILY_LOGIN_SAVE_DATA";
        private const string ACHIEVEMENT_SAVE_DATA = "ACHIEVEMENT_SAVE_DATA";
        private const string GALLERY_SAVE_DATA = "GALLERY_SAVE_DATA";
        private const string TREASURE_SAVE_DATA = "TREASURE_SAVE_DATA";
        private const string SHOP_SAVE_DATA = "SHOP_SAVE_DATA";
        private const string ENDLESS_SAVE_DATA = "ENDLESS_SAVE_DATA";
        private const string ADV_WATCH_SAVE_DATA = "AdV_WATCH_SAVE_DATA";
        private const string GIFT_SAVE_DATA = "GIFT_SAVE_DATA";

        /// <summary>
        /// Must run before any getter is read.
        /// </summary>
        public void Init()
        {
            LoadData();
        }

        private void LoadData()
        {
            // Whenever TryLoad returns false for a key, the ternary builds a default section
            // instead; the zero and null constructor arguments are the starting values of those
            // defaults.
            _playerSaveData = ToolBox.Serialization.DataSerializer.TryLoad(PLAYER_SAVE_DATA, out PlayerSaveData savedPlayerSaveData) ? savedPlayerSaveData : new PlayerSaveData();
            _dailyLoginSaveData = ToolBox.Serialization.DataSerializer.TryLoad(DAILY_LOGIN_SAVE_DATA, out DailyLoginSaveData savedDailyLoginSaveData) ? savedDailyLoginSaveData : new DailyLoginSaveData(0, 0, null);
            _giftSaveData = ToolBox.Serialization.DataSerializer.TryLoad(GIFT_SAVE_DATA, out GiftSaveData savedGiftSaveData) ? savedGiftSaveData : new GiftSaveData(null);
            _treasureSaveData = ToolBox.Serialization.DataSerializer.TryLoad(TREASURE_SAVE_DATA, out TreasureSaveData savedTreasureSaveData) ? savedTreasureSaveData : new TreasureSaveData(null, null, null);
            _endlessSaveData = ToolBox.Serialization.DataSerializer.TryLoad(ENDLESS_SAVE_DATA, out EndlessSaveData savedEndlessSaveData) ? savedEndlessSaveData : new EndlessSaveData(0, 0, 0, 0, 0, null, null, null);
            _equipMapSaveData = ToolBox.Serialization.DataSerializer.TryLoad(EQUIP_MAP_SAVE_DATA, out EquipMapSaveData savedEquipMapSaveData) ? savedEquipMapSaveData : new EquipMapSaveData(null, null);
            _timestampSaveData = ToolBox.Serialization.DataSerializer.TryLoad(TIMESTAMP_SAVE_DATA, out TimestampSaveData savedTimestampSaveData) ? savedTimestampSaveData : new TimestampSaveData(null);
            _achievementSaveData = ToolBox.Serialization.DataSerializer.TryLoad(ACHIEVEMENT_SAVE_DATA, out AchievementSaveData savedAchievementSaveData) ? savedAchievementSaveData : new AchievementSaveData(null, null);
            _gallerySaveData = ToolBox.Serialization.DataSerializer.TryLoad(GALLERY_SAVE_DATA, out GallerySaveData savedGallerySaveData) ? savedGallerySaveData : new GallerySaveData(null, null);
            _commonValueSaveData = ToolBox.Serialization.DataSerializer.TryLoad(COMMON_VALUE_SAVE_DATA, out CommonValueSaveData savedCommonValueSaveData) ? savedCommonValueSaveData : new CommonValueSaveData(null);
            _dailyTaskSaveData = ToolBox.Serialization.DataSerializer.TryLoad(DAILY_TASK_SAVE_DATA, out DailyTaskSaveData savedDailyTaskSaveData) ? savedDailyTaskSaveData : new DailyTaskSaveData(null, null);
            _dailyRefreshSaveData = ToolBox.Serialization.DataSerializer.TryLoad(DAILY_REFRESH_SAVE_DATA, out DailyRefreshSaveData savedDailyRefreshSaveData) ? savedDailyRefreshSaveData : new DailyRefreshSaveData(null);
            // Each TryLoad is independent, so one section failing to load does not stop the others
            // from using their stored values.
            _advWatchSaveData = ToolBox.Serialization.DataSerializer.TryLoad(ADV_WATCH_SAVE_DATA, out AdvWatchSaveData savedAdvWatchSaveData) ? savedAdvWatchSaveData : new AdvWatchSaveData(null);
        
            // For list sections the fallback is an empty list, not null.
            _plotSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(PLOT_SAVE_DATA, out List<PlotSaveData> savedPlotSaveDataList) ? savedPlotSaveDataList : new List<PlotSaveData>();
            _towerSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(TOWER_SAVE_DATA, out List<TowerSaveData> savedTowerSaveDataList) ? savedTowerSaveDataList : new List<TowerSaveData>();
            _itemSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(ITEM_SAVE_DATA, out List<ItemSaveData> savedItemSaveDataList) ? savedItemSaveDataList : new List<ItemSaveData>();
            _stageSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(STAGE_SAVE_DATA, out List<StageSaveData> savedStageSaveDataList) ? savedStageSaveDataList : new List<StageSaveData>();
            _coreTechSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(CORE_TECH_SAVE_DATA, out List<CoreTechSaveData> savedCoreTechDataList) ? savedCoreTechDataList : new List<CoreTechSaveData>();
            _towerTechSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(TOWER_TECH_SAVE_DATA, out List<TowerTechSaveData> savedTowerTechDataList) ? savedTowerTechDataList : new List<TowerTechSaveData>();
            _equipSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(EQUIP_SAVE_DATA, out List<EquipSaveData> savedEquipSaveDataList) ? savedEquipSaveDataList : new List<EquipSaveData>();
            _shopItemSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(SHOP_SAVE_DATA, out List<ShopItemSaveData> savedShopItemDataList) ? savedShopItemDataList : new List<ShopItemSaveData>();
        }

        /// <summary>
        /// Writes the section taken from Locator.DataManager, not this class's own _playerSaveData
        /// field, then schedules the deferred SaveDataFile call. Every ...Saving method below
        /// follows the same two steps with its own key.
        /// </summary>
        public void PlayerSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(PLAYER_SAVE_DATA, Locator.DataManager.PlayerSaveData);
            ToSave();
        }

        public void EquipMapSaveDataSaving()
        {
            // The equip map has its own key, separate from the equip list key, so the two are
            // stored and loaded independently.
            ToolBox.Serialization.DataSerializer.Save(EQUIP_MAP_SAVE_DATA, Locator.DataManager.EquipMapSaveData);
            ToSave();
        }

        public void TreasureSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(TREASURE_SAVE_DATA, Locator.DataManager.TreasureSaveData);
            ToSave();
        }
    
        public void TimestampSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(TIMESTAMP_SAVE_DATA, Locator.DataManager.TimestampSaveData);
            ToSave();
        }

        public void CommonValueSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(COMMON_VALUE_SAVE_DATA, Locator.DataManager.CommonValueSaveData);
            ToSave();
        }
        
        public void DailyTaskSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(DAILY_TASK_SAVE_DATA, Locator.DataManager.DailyTaskSaveData);
            ToSave();
        }
        
        public void DailyRefreshSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(DAILY_REFRESH_SAVE_DATA, Locator.DataManager.DailyRefreshSaveData);
            ToSave();
        }

        public void AdvWatchSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(ADV_WATCH_SAVE_DATA, Locator.DataManager.AdvWatchSaveData);
            ToSave();
        }

        public void DailyLoginSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(DAILY_LOGIN_SAVE_DATA, Locator.DataManager.DailyLoginSaveData);
            ToSave();
        }

        public void PlotSaveDataSaving()
        {
            // List sections are saved whole: the entire list goes to Save under a single key.
            ToolBox.Serialization.DataSerializer.Save(PLOT_SAVE_DATA, Locator.DataManager.PlotSaveDataList);
            ToSave();
        }

        public void TowerSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(TOWER_SAVE_DATA, Locator.DataManager.TowerSaveDataList);
            ToSave();
        }

        public void ItemSaveDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(ITEM_SAVE_DATA, Locator.DataManager.ItemSaveDataList);
            ToSave();
        }
    
        public void StageDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(STAGE_SAVE_DATA, Locator.DataManager.StageSaveDataList);
            ToSave();
        }

        public void CoreTechDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(CORE_TECH_SAVE_DATA, Locator.DataManager.CoreTechSaveDataList);
            ToSave();
        }

        public void EquipDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(EQUIP_SAVE_DATA, Locator.DataManager.EquipSaveDataList);
            ToSave();
        }
    
        public void TowerTechDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(TOWER_TECH_SAVE_DATA, Locator.DataManager.TowerTechSaveDataList);
            ToSave();
        }

        public void AchievementDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(ACHIEVEMENT_SAVE_DATA, Locator.DataManager.AchievementSaveData);
            ToSave();
        }
        
        public void GalleryDataSaving()
        {
            ToolBox.Serialization.DataSerializer.Save(GALLERY_SAVE_DATA, Locator.DataManager.GallerySaveData);
            ToSave();
        }
    
        public void ShopDataSaving()
        {
            // The shop list uses SHOP_SAVE_DATA here and in LoadData, so a key change must be made
            // in both places.
            ToolBox.Serialization.DataSerializer.Save(SHOP_SAVE_DATA, Locator.DataManager.ShopItemSaveDataList);
            ToSave();
        }
    
        public void EndlessDataSaving()
        {
            // Logs the section's ToString before saving; otherwise this follows the same steps as
            // the other methods.
            var data = Locator.DataManager.EndlessSaveData;
            Debug.Log("EndlessDataSaving \n" + data.ToString());
            ToolBox.Serialization.DataSerializer.Save(ENDLESS_SAVE_DATA, data);
            ToSave();
        }
        
        public void GiftDataSaving()
        {
            // As with every ...Saving method, two calls within the delay make two Save calls but
            // still produce only one SaveDataFile call.
            ToolBox.Serialization.DataSerializer.Save(GIFT_SAVE_DATA, Locator.DataManager.GiftSaveData);
            ToSave();
        }
    
        /// <summary>
        /// Seconds left before the pending SaveDataFile call; the value only matters while
        /// _isToSave is true.
        /// </summary>
        private float _saveTime;
        /// <summary>
        /// Quiet period, in seconds, after the last ...Saving call before SaveDataFile runs.
        /// </summary>
        private const float SAVE_TIME = 0.5f ;
       
        private void ToSave()
        {
            // Each call resets the countdown to the full delay instead of adding to it, so a
            // steady stream of calls keeps pushing the file save back. For example, calls at 0.0s
            // and 0.3s lead to one SaveDataFile call at about 0.8s.
            _saveTime = SAVE_TIME;
            _isToSave = true;
        }

        private void Saving()
        {
            Debug.Log("Save data ...");
            // The only caller of SaveDataFile: each Save call above runs immediately, and only
            // this step is deferred.
            ToolBox.Serialization.DataSerializer.SaveDataFile();
            // Once the flag is cleared, Update ignores the leftover _saveTime until the next
            // ToSave resets it.
            _isToSave = false;
        }
    
        /// <summary>
        /// Drives the deferred save; call it once per frame with that frame's elapsed seconds.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!_isToSave)
            {
                return;
            }
        
            // At 60 frames per second, deltaTime is about 0.0167, so the 0.5s delay runs out on
            // roughly the 30th Update after the last ToSave.
            _saveTime -= deltaTime;
            // Using <= rather than == means that overshooting into negative time still triggers
            // the save.
            if (_saveTime <= 0)
            {
                Saving();
            }
        }
    }
}
