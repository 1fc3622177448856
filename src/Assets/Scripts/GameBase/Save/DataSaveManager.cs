using System.Collections.Generic;
using GameScripts.GameData;
using UnityEngine;

namespace GameBase
{
    public class DataSaveManager
    {
        private bool _isToSave = false;
        
        private PlayerSaveData _playerSaveData;
        public PlayerSaveData PlayerSaveData => _playerSaveData;

        private List<PlotSaveData> _plotSaveDataList;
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

        public void Init()
        {
            LoadData();
        }

        private void LoadData()
        {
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
            _advWatchSaveData = ToolBox.Serialization.DataSerializer.TryLoad(ADV_WATCH_SAVE_DATA, out AdvWatchSaveData savedAdvWatchSaveData) ? savedAdvWatchSaveData : new AdvWatchSaveData(null);
        
            _plotSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(PLOT_SAVE_DATA, out List<PlotSaveData> savedPlotSaveDataList) ? savedPlotSaveDataList : new List<PlotSaveData>();
            _towerSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(TOWER_SAVE_DATA, out List<TowerSaveData> savedTowerSaveDataList) ? savedTowerSaveDataList : new List<TowerSaveData>();
            _itemSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(ITEM_SAVE_DATA, out List<ItemSaveData> savedItemSaveDataList) ? savedItemSaveDataList : new List<ItemSaveData>();
            _stageSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(STAGE_SAVE_DATA, out List<StageSaveData> savedStageSaveDataList) ? savedStageSaveDataList : new List<StageSaveData>();
            _coreTechSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(CORE_TECH_SAVE_DATA, out List<CoreTechSaveData> savedCoreTechDataList) ? savedCoreTechDataList : new List<CoreTechSaveData>();
            _towerTechSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(TOWER_TECH_SAVE_DATA, out List<TowerTechSaveData> savedTowerTechDataList) ? savedTowerTechDataList : new List<TowerTechSaveData>();
            _equipSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(EQUIP_SAVE_DATA, out List<EquipSaveData> savedEquipSaveDataList) ? savedEquipSaveDataList : new List<EquipSaveData>();
            _shopItemSaveDataList = ToolBox.Serialization.DataSerializer.TryLoad(SHOP_SAVE_DATA, out List<ShopItemSaveData> savedShopItemDataList) ? savedShopItemDataList : new List<ShopItemSaveData>();
        }

        public void PlayerSaveDataSaving()
        {
            var playerSaveData = Locator.DataManager.PlayerSaveData;
            ToolBox.Serialization.DataSerializer.Save(PLAYER_SAVE_DATA, playerSaveData);
            ToSave();
        }

        public void EquipMapSaveDataSaving()
        {
            var data = Locator.DataManager.EquipMapSaveData;
            ToolBox.Serialization.DataSerializer.Save(EQUIP_MAP_SAVE_DATA, data);
            ToSave();
        }

        public void TreasureSaveDataSaving()
        {
            var data = Locator.DataManager.TreasureSaveData;
            ToolBox.Serialization.DataSerializer.Save(TREASURE_SAVE_DATA, data);
            ToSave();
        }
    
        public void TimestampSaveDataSaving()
        {
            var data = Locator.DataManager.TimestampSaveData;
            ToolBox.Serialization.DataSerializer.Save(TIMESTAMP_SAVE_DATA, data);
            ToSave();
        }

        public void CommonValueSaveDataSaving()
        {
            var data = Locator.DataManager.CommonValueSaveData;
            ToolBox.Serialization.DataSerializer.Save(COMMON_VALUE_SAVE_DATA, data);
            ToSave();
        }
        
        public void DailyTaskSaveDataSaving()
        {
            var data = Locator.DataManager.DailyTaskSaveData;
            ToolBox.Serialization.DataSerializer.Save(DAILY_TASK_SAVE_DATA, data);
            ToSave();
        }
        
        public void DailyRefreshSaveDataSaving()
        {
            var data = Locator.DataManager.DailyRefreshSaveData;
            ToolBox.Serialization.DataSerializer.Save(DAILY_REFRESH_SAVE_DATA, data);
            ToSave();
        }

        public void AdvWatchSaveDataSaving()
        {
            var data = Locator.DataManager.AdvWatchSaveData;
            ToolBox.Serialization.DataSerializer.Save(ADV_WATCH_SAVE_DATA, data);
            ToSave();
        }

        public void DailyLoginSaveDataSaving()
        {
            var data = Locator.DataManager.DailyLoginSaveData;
            ToolBox.Serialization.DataSerializer.Save(DAILY_LOGIN_SAVE_DATA, data);
            ToSave();
        }

        public void PlotSaveDataSaving()
        {
            var plotSaveData = Locator.DataManager.PlotSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(PLOT_SAVE_DATA, plotSaveData);
            ToSave();
        }

        public void TowerSaveDataSaving()
        {
            var savedTowerSaveData = Locator.DataManager.TowerSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(TOWER_SAVE_DATA, savedTowerSaveData);
            ToSave();
        }

        public void ItemSaveDataSaving()
        {
            var savedItemSaveData = Locator.DataManager.ItemSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(ITEM_SAVE_DATA, savedItemSaveData);
            ToSave();
        }
    
        public void StageDataSaving()
        {
            var savedStageSaveData = Locator.DataManager.StageSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(STAGE_SAVE_DATA, savedStageSaveData);
            ToSave();
        }

        public void CoreTechDataSaving()
        {
            var savedCoreTechData = Locator.DataManager.CoreTechSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(CORE_TECH_SAVE_DATA, savedCoreTechData);
            ToSave();
        }

        public void EquipDataSaving()
        {
            var savedEquipData = Locator.DataManager.EquipSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(EQUIP_SAVE_DATA, savedEquipData);
            ToSave();
        }
    
        public void TowerTechDataSaving()
        {
            var savedTowerTechData = Locator.DataManager.TowerTechSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(TOWER_TECH_SAVE_DATA, savedTowerTechData);
            ToSave();
        }

        public void AchievementDataSaving()
        {
            var savedAchievementData = Locator.DataManager.AchievementSaveData;
            ToolBox.Serialization.DataSerializer.Save(ACHIEVEMENT_SAVE_DATA, savedAchievementData);
            ToSave();
        }
        
        public void GalleryDataSaving()
        {
            var data = Locator.DataManager.GallerySaveData;
            ToolBox.Serialization.DataSerializer.Save(GALLERY_SAVE_DATA, data);
            ToSave();
        }
    
        public void ShopDataSaving()
        {
            var data = Locator.DataManager.ShopItemSaveDataList;
            ToolBox.Serialization.DataSerializer.Save(SHOP_SAVE_DATA, data);
            ToSave();
        }
    
        public void EndlessDataSaving()
        {
            var data = Locator.DataManager.EndlessSaveData;
            Debug.Log("EndlessDataSaving \n" + data.ToString());
            ToolBox.Serialization.DataSerializer.Save(ENDLESS_SAVE_DATA, data);
            ToSave();
        }
        
        public void GiftDataSaving()
        {
            var data = Locator.DataManager.GiftSaveData;
            ToolBox.Serialization.DataSerializer.Save(GIFT_SAVE_DATA, data);
            ToSave();
        }
    
        private float _saveTime;
        private const float SAVE_TIME = 0.5f ;
       
        private void ToSave()
        {
            _saveTime = SAVE_TIME;
            _isToSave = true;
        }

        private void Saving()
        {
            Debug.Log("Save data ...");
            ToolBox.Serialization.DataSerializer.SaveDataFile();
            _isToSave = false;
        }
    
        public void Update(float deltaTime)
        {
            if (!_isToSave)
            {
                return;
            }
        
            _saveTime -= deltaTime;
            if (_saveTime <= 0)
            {
                Saving();
            }
        }
    }
}
