/*
 * Maps each window sign to two things: a factory that builds its controller from an argument list,
 * and the layer the window is shown on. The static constructor fills both tables once, before the
 * first use of any member, so lookups never see a half-filled table. GetWindowController invokes
 * the factory for a sign and returns null for an unregistered sign. GetLayerType indexes the layer
 * table directly and throws for an unmapped sign. Adding a window means registering it in both
 * places.
 */
using System;
using System.Collections.Generic;
using GameScripts;
using GameScripts.UI.UIBattleResult;
using GameScripts.UI.UIEquip;
using GameScripts.UI.UIItem;
using GameScripts.UI.UITech;

namespace UI
{
    public static class UIConfig
    {
        /// <summary>
        /// Static field initializers run before this body, so both dictionaries already exist when
        /// registration starts. InitWindowType runs last and only fills the second table.
        /// </summary>
        static UIConfig()
        {
            RegisterWindow(WINDOWSIGN.MAIN, UIMainController.CreateWindow);
            RegisterWindow(WINDOWSIGN.BUILD_TOWER, UIBuildTowerController.CreateWindow);
            RegisterWindow(WINDOWSIGN.CONFIRM, UIConfirmController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TECH, UITechController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TOWER_OPERATION, UITowerOperationController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TOWER_TRANS, UITowerTransController.CreateWindow);
            RegisterWindow(WINDOWSIGN.BATTLE_RESULT, UIBattleResultController.CreateWindow);
            RegisterWindow(WINDOWSIGN.BAG, GameScripts.UI.UIBag.UIBagController.CreateWindow);
            RegisterWindow(WINDOWSIGN.ITEM_INFO, UIItemInfoController.CreateWindow);
            RegisterWindow(WINDOWSIGN.EQUIP_INFO, UIEquipInfoController.CreateWindow);
            RegisterWindow(WINDOWSIGN.ENERGY_PURCHASE, UIEnergyPurchaseController.CreateWindow);
            RegisterWindow(WINDOWSIGN.BATTLE_STATISTICS, GameScripts.UI.UIBattleStatistics.UIBattleStatisticsController.CreateWindow);
            RegisterWindow(WINDOWSIGN.DAILY_TASK, GameScripts.UI.UIDailyTask.UIDailyTaskController.CreateWindow);
            RegisterWindow(WINDOWSIGN.DAILY_SIGNIN, GameScripts.UI.UIDailyLogin.UIDailyLoginController.CreateWindow);
            RegisterWindow(WINDOWSIGN.COLLECTION, GameScripts.UI.UICollection.UICollectionController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TREASURE_HUNT, GameScripts.UI.UITreasure.UITreasureHuntController.CreateWindow);
            RegisterWindow(WINDOWSIGN.COMMON_REWARD, GameScripts.UI.UICommon.UICommonRewardController.CreateWindow);
            RegisterWindow(WINDOWSIGN.SELECTED_PACKAGE, UISelectedPackageController.CreateWindow);
            RegisterWindow(WINDOWSIGN.SHOP, UIShopController.CreateWindow);
            RegisterWindow(WINDOWSIGN.EQUIP_REFINE, UIEquipRefineController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TECH_DETAIL, UITechDetailController.CreateWindow);
            RegisterWindow(WINDOWSIGN.TREASURE_COLLECTION_UPGRADE, GameScripts.UI.UITreasureBondUpgrade.UITreasureBondUpgradeController.CreateWindow);

            RegisterWindow(WINDOWSIGN.ENDLESS, GameScripts.UI.UIEndless.UIEndlessController.CreateWindow);
            RegisterWindow(WINDOWSIGN.ENDLESS_SELECT, GameScripts.UI.UIEndless.UIEndlessSelectController.CreateWindow);
            RegisterWindow(WINDOWSIGN.ENDLESS_TOWER_BUILD, GameScripts.UI.UIEndless.UIEndlessTowerBuildController.CreateWindow);
            RegisterWindow(WINDOWSIGN.ENDLESS_TOWER_INFO, GameScripts.UI.UIEndless.UIEndlessTowerInfoController.CreateWindow);
            RegisterWindow(WINDOWSIGN.AD_WATCH_REWARD, UIAdWatchReward.UIAdWatchRewardController.CreateWindow);
            RegisterWindow(WINDOWSIGN.SETTING, UISetting.UISettingController.CreateWindow);
            RegisterWindow(WINDOWSIGN.GIFT, UISetting.UIGiftController.CreateWindow);
            RegisterWindow(WINDOWSIGN.AD_CONFIRM, UIAdConfirmController.CreateWindow);

            InitWindowType();
        }

        /// <summary>
        /// Holds one factory per sign; each entry takes the caller's argument list and returns a
        /// controller. For example, CONFIRM maps to UIConfirmController.CreateWindow, which reads
        /// the message and callbacks from that list.
        /// </summary>
        private static Dictionary<WINDOWSIGN, Func<List<object>, UILayerController>> _windowFactoryDic
            = new Dictionary<WINDOWSIGN, Func<List<object>, UILayerController>>();

        /// <summary>
        /// Holds one layer per sign and is filled by InitWindowType. It is kept apart from the
        /// factory table, so a sign can appear in one table and be missing from the other.
        /// </summary>
        private static Dictionary<WINDOWSIGN, LAYER_TYPE> _windowLayerDic = new Dictionary<WINDOWSIGN, LAYER_TYPE>();


        /// <summary>
        /// Assigns through the indexer rather than Add, so registering a sign twice does not throw;
        /// the later factory silently replaces the earlier one.
        /// </summary>
        private static void RegisterWindow(WINDOWSIGN sign, Func<List<object>, UILayerController> func)
        {
            _windowFactoryDic[sign] = func;
        }

        /// <summary>
        /// Uses the same indexer assignment as registration, so setting a sign again overwrites its
        /// earlier layer.
        /// </summary>
        private static void InitWindowType()
        {
            _windowLayerDic[WINDOWSIGN.MAIN] = LAYER_TYPE.BACK_GROUND;
            _windowLayerDic[WINDOWSIGN.BUILD_TOWER] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.CONFIRM] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.TECH] = LAYER_TYPE.NORMAL;
            _windowLayerDic[WINDOWSIGN.TOWER_OPERATION] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.TOWER_TRANS] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.BATTLE_RESULT] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.BAG] = LAYER_TYPE.NORMAL;
            _windowLayerDic[WINDOWSIGN.ITEM_INFO] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.EQUIP_INFO] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.ENERGY_PURCHASE] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.BATTLE_STATISTICS] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.DAILY_TASK] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.DAILY_SIGNIN] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.COLLECTION] = LAYER_TYPE.OVERLAY;
            _windowLayerDic[WINDOWSIGN.TREASURE_HUNT] = LAYER_TYPE.NORMAL;
            _windowLayerDic[WINDOWSIGN.COMMON_REWARD] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.SELECTED_PACKAGE] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.SHOP] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.EQUIP_REFINE] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.TECH_DETAIL] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.TREASURE_COLLECTION_UPGRADE] = LAYER_TYPE.OVERLAY;

            _windowLayerDic[WINDOWSIGN.ENDLESS] = LAYER_TYPE.BACK_GROUND;
            _windowLayerDic[WINDOWSIGN.ENDLESS_SELECT] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.ENDLESS_TOWER_BUILD] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.ENDLESS_TOWER_INFO] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.AD_WATCH_REWARD] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.SETTING] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.GIFT] = LAYER_TYPE.POP;
            _windowLayerDic[WINDOWSIGN.AD_CONFIRM] = LAYER_TYPE.POP;
        }


        /// <summary>
        /// Uses the dictionary indexer, so a sign left out of InitWindowType throws
        /// KeyNotFoundException instead of returning a default layer.
        /// </summary>
        public static LAYER_TYPE GetLayerType(WINDOWSIGN sign)
        {
            return _windowLayerDic[sign];
        }

        /// <summary>
        /// Looks up the sign and passes the argument list straight to its factory. For example,
        /// CONFIRM with [text, onOk] yields a UIConfirmController whose cancel callback stays null.
        /// Unregistered signs give null rather than throwing, unlike GetLayerType, so callers must
        /// check the result.
        /// </summary>
        public static UILayerController GetWindowController(WINDOWSIGN sign, List<object> arguments)
        {
            if (_windowFactoryDic.ContainsKey(sign))
            {
                return _windowFactoryDic[sign].Invoke(arguments);
            }

            return null;
        }
    }
}
