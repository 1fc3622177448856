/*
 * Stage-entry helpers: rolling sweep rewards from a stage's config, testing whether the player has
 * any tower data, and charging the stage's energy cost. The energy check reads the current stage
 * from the context key CUR_STAGE_INDEX, and int.Parse needs that key to hold an integer string.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using System;
    using System.Collections.Generic;
    using cfg;
    using GameScripts.GameData;
    using GameScripts.Enum;

    public class StageFunc
    {
        /// <summary>
        /// 获取扫荡关卡的随机奖励列表
        /// </summary>
        /// <param name="stageId"></param>
        /// <returns></returns>
        public static List<TypeItemValue> GetSweepRandomRewardList(int stageId)
        {
            // Rewards are drawn separately from the equipment pool and the blueprint pool, each
            // with its own count, and the list holds equipment first, then blueprints.
            var stageData = GameBase.Locator.ConfigManager.GetStage(stageId);
            // 扫荡时关卡掉落装备的数量
            var sweepEquipCount = stageData.SweepEquipCount;
            // 关卡随机装备
            var sweepRandomEquipList = stageData.SweepRandomEquipList;
            // 扫荡时关卡掉落蓝图的数量
            var sweepBlueprintCount = stageData.SweepBlueprintCount;
            // 关卡随机蓝图
            var sweepRandomBlueprintList = stageData.SweepRandomBlueprintList;
            List<TypeItemValue> stageRandomRewardList = new List<TypeItemValue>();
            // 随机装备
            var randomEquipList = CommonFunc.GetRandomItems(sweepRandomEquipList, sweepEquipCount);
            stageRandomRewardList.AddRange(randomEquipList);
            // 随机蓝图
            var randomBlueprintList = CommonFunc.GetRandomItems(sweepRandomBlueprintList, sweepBlueprintCount);
            stageRandomRewardList.AddRange(randomBlueprintList);
            return stageRandomRewardList;
        }

        /// <summary>
        /// 检测防御塔个数
        /// </summary>
        /// <returns></returns>
        public static bool CheckTowerCount()
        {
            var towerDataList =
                GameBase.Locator.DataManager.GetTowerDataList();
            // Returns true when the player has no tower data at all, and false once any exists.
            if (towerDataList.Count <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测体力
        /// </summary>
        /// <returns></returns>
        public static bool CheckStageEnergy()
        {
            // 获取关卡ID
            int stageId = int.Parse(GameBase.Context.Get("CUR_STAGE_INDEX"));
            // 获取关卡的体力消耗
            var energyCost = GameBase.Locator.ConfigManager.GetStage(stageId).EnergyCost;
            // 检查玩家体力够不够
            var costList = new List<TypeItemValue>();
            // The energy cost is wrapped as a single normal-item cost so the shared
            // CheckItemEnough can test it.
            costList.Add(new TypeItemValue((int)ITEM_TYPE.Noraml, (int)VALUE_ITEM_TYPE.Energy, energyCost));
            if(!GameBase.Locator.DataManager.CheckItemEnough(costList).Item1)
            {
                // Too little energy opens the purchase window and returns without charging
                // anything.
                GameBase.Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.ENERGY_PURCHASE,
                                                      null);
                return false;
            }
            // 扣除体力
            if(!GameBase.Locator.DataManager.PayEnergyOperation(energyCost))
            {
                // Checking first keeps the charge from running when the balance is short;
                // PayEnergyOperation can still refuse, which also returns false.
                return false;
            }
            return true;
        }
    }
}
