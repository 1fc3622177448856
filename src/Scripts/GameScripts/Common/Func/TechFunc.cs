/*
 * Answers two upgrade questions: whether the next core tech has a config and its cost is
 * affordable, and whether any tech of any enabled tower is below its max level with its next-level
 * cost affordable.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using System.Linq;
    using cfg;

    public class TechFunc
    {
        /// <summary>
        /// 获取核心科技是否可升级
        /// </summary>
        /// <returns></returns>
        public static bool GetIsCoreTechEnableUpgrade()
        {
            var nextTechId = GameBase.Locator.DataManager.GetNextTechId();
            var coreTechConfig = GameBase.Locator.ConfigManager.GetCoreTech(nextTechId);
            if(coreTechConfig == null)
            {
                // No config for the id from GetNextTechId counts as not upgradable.
                return false;
            }
            var checkItemResult = GameBase.Locator.DataManager.CheckItemEnough(coreTechConfig.LevelCost);
            return checkItemResult.Item1;
        }

        /// <summary>
        /// 获取防御塔科技是否可升级
        /// </summary>
        /// <returns></returns>
        public static bool GetIsTowerTechEnableUpgrade()
        {
            foreach(var towerType in TowerFunc.GetEnableTowerList())
            {
                var towerTechDic = GameBase.Locator.ConfigManager.GetTowerTechList(towerType);
                foreach (var techType in towerTechDic.Keys.ToList())
                {
                    var maxLevel = GameBase.Locator.ConfigManager.GetTowerTechMaxLevel(towerType,techType);
                    var curLevel = GameBase.Locator.DataManager.GetTowerTechLevel(towerType, techType);
                    // Only techs below their max level are priced, using the cost row at curLevel
                    // + 1, so a tech at level 2 checks the cost of level 3.
                    if(curLevel < maxLevel)
                    {
                        var towerTechConfig = GameBase.Locator.ConfigManager.GetTowerTech(towerType,techType, curLevel + 1);
                        if(!GameBase.Locator.DataManager.CheckItemEnough(towerTechConfig.LevelCost).Item1)
                        {
                            // An unaffordable tech moves on to the next one; the first affordable
                            // tech returns true.
                            continue;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
