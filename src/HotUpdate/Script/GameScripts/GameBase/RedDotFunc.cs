/*
 * Static helpers that recompute red-dot badge values from game state and push them into
 * RedDotManager. Each writes 1 when there is something to act on, and 0 otherwise. Several also
 * write per-entry values with UpdateMapValue, keyed by tower id, function id, collection id or
 * "Bond" plus bond id. These then write an overall value that is 1 if any entry was 1. The helpers
 * guarded by GetIsFuncOpen return without writing anything while that function is locked, so
 * earlier values stay as they were.
 */
using System.Collections.Generic;
using cfg;
using GameScripts.Enum;
using GameScripts.GameData;
using GameScripts.GameFunc;

namespace GameBase
{
    public class RedDotFunc
    {
        public static void ExecuteEquipComposite()
        {
            // Only the count from the returned tuple is used; the second value is discarded.
            var (count, _) = EquipFunc.GetEnableCompositeEquipId();
            var value = count > 0 ? 1 : 0;
            Locator.RedDotManager.UpdateValue("EquipComposite", value);
        }

        public static void ExecuteEquipTower()
        {
            var result = 0;
            var towerList = TowerFunc.GetEnableTowerList();
            // Each unlocked tower gets its own entry: 1 if it has any equip guid listed for it,
            // with result becoming 1 if any tower does.
            foreach (var towerId in towerList)
            {
                var guidList = EquipFunc.GetEnableEquipGuidList(towerId);
                var value = 0;
                if (guidList.Count > 0)
                {
                    value = 1;
                    result = 1;
                }

                Locator.RedDotManager.UpdateMapValue("EquipTower", towerId.ToString(), value);
            }
            
            Locator.RedDotManager.UpdateValue("EquipTower", result);
        }
        
        public static void ExecuteEquipLevelUp()
        {
            int result = 0;
            var towerList = TowerFunc.GetEnableTowerList();
            foreach (int towerId in towerList)
            {
                // Same per-tower and overall pattern as ExecuteEquipTower, but driven by whether
                // an equip level-up is possible for that tower.
                bool isValid = EquipFunc.GetIsEnableEquipUpLevelTower(towerId);
                int value = 0;
                if (isValid)
                {
                    value = 1;
                    result = 1;
                }

                Locator.RedDotManager.UpdateMapValue("EquipLevelUp", towerId.ToString(), value);
            }
            
            Locator.RedDotManager.UpdateValue("EquipLevelUp", result);
        }

        public static void ExecuteDailyTaskIsEnablePick()
        {
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.DailyTask))
            {
                return;
            }

            var value = TaskFunc.GetIsEnablePickDailyTask() ? 1 : 0;
            Locator.RedDotManager.UpdateValue("DailyTask", value);
        }

        public static void ExecuteTechIsEnableUpgrade()
        {
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.Tech))
            {
                return;
            }

            var value = TechFunc.GetIsCoreTechEnableUpgrade() ? 1 : 0;
            Locator.RedDotManager.UpdateValue("CoreTech", value);
            
            // Core tech and tower tech get separate badges, both written under the same Tech
            // unlock check.
            value = TechFunc.GetIsTowerTechEnableUpgrade() ? 1 : 0;
            Locator.RedDotManager.UpdateValue("TowerTech", value);
        }

        public static void ExecuteDaySigninIsEnablePick()
        {
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.DailyLogin))
            {
                return;
            }

            var isTodayRewardPicked = Locator.DataManager.GetIsTodayLoginRewardPicked();
            var isCumulativeRewardEnablePick = DailyLoginFunc.GetIsCumulativeRewardEnablePick();
            // Lights the dot when today's reward has not been picked or a cumulative reward can be
            // collected.
            var result = isTodayRewardPicked == false || isCumulativeRewardEnablePick ? 1 : 0;
            Locator.RedDotManager.UpdateValue("DailyLogin", result);
        }

        public static void ExecuteDailyRefresh()
        {
            var funcIdList = new List<int>
            {
                (int)FUNCTION.Shop,
                (int)FUNCTION.Treasure,
                (int)FUNCTION.Endless,
            };
            
            foreach (var funcId in funcIdList)
            {
                if (!CommonFunc.GetIsFuncOpen(funcId))
                {
                    // A locked function is skipped, and its entry is left untouched rather than
                    // set to 0.
                    continue;
                }
                
                // A daily refresh value of 0 shows as a dot; unlike the other helpers, no overall
                // DailyRefresh value is written.
                var value = Locator.DataManager.GetDailyRefreshValue(funcId) == 0 ? 1 : 0;
                Locator.RedDotManager.UpdateMapValue("DailyRefresh", funcId.ToString(), value);   
            }
        }

        public static void ExecuteTreasureUpdate()
        {
            if (!CommonFunc.GetIsFuncOpen((int)FUNCTION.Treasure))
            {
                return;
            }

            int result = 0;
            var treasureCollections = Locator.ConfigManager.GetTreasureCollectionList();
            // Each collection that can be activated gets its own dot, and any one of them makes
            // the overall Treasure value 1.
            foreach (var treasureCollection in treasureCollections)
            {
                var value = Locator.DataManager.GetTreasureCollectionIsEnableActive(treasureCollection.Id) ? 1 : 0;
                if (value > 0)
                {
                    result = 1;
                }

                Locator.RedDotManager.UpdateMapValue("Treasure", treasureCollection.Id.ToString(), value);
            }

            var treasureBondIds = Locator.ConfigManager.GetTreasureBondIdList();
            foreach (var bondId in treasureBondIds)
            {
                if (!Locator.DataManager.GetTreasureCollectionBondIsActive(bondId))
                {
                    // Inactive bonds are skipped, so their "Bond" entries are not written at all.
                    continue;
                }

                int value = 0;
                TreasureBondSaveData saveData = Locator.DataManager.GetTreasureBondSaveData(bondId);
                TreasureBond treasureBond = Locator.ConfigManager.GetTreasureBond(bondId, saveData.Level);
                List<TypeItemValue> itemList = Locator.DataManager.GetTreasureCollectionItemDataList();
                // Once the stored Exp reaches the current level's Exp requirement, the dot depends
                // on whether the upgrade cost can be paid. Below that, any held collection item
                // lights it. For example, Exp 100 against a requirement of 100 goes to the cost
                // check.
                if (saveData.Exp >= treasureBond.Exp)
                {
                    if (Locator.DataManager.IsTreasureBondUpgradeConsumeValid(bondId, itemList))
                    {
                        value = 1;
                    }
                }
                else
                {
                    if (itemList.Count > 0)
                    {
                        value = 1;
                    }
                }
                Locator.RedDotManager.UpdateMapValue("Treasure", "Bond" + bondId, value);

                if (value > 0)
                {
                    result = 1;
                }
            }

            Locator.RedDotManager.UpdateValue("Treasure", result);
        }
    }
}
