/*
 * Static helpers that turn tower skill and tech config into display text and gather player
 * progress into numbers. Skill and tech descriptions choose their text from ids in the per-tower
 * feature enums. Percentage parameters are divided by 100 and floored, so 1550 shows as 15%. The
 * aggregation methods read saved tech entries, saved towers and the player level through
 * GameBase.Locator, then sum config values per key across every owned entry or unlocked level.
 */
using cfg;
using GameScripts.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameScripts.GameFunc
{
    public class TowerFunc
    {
        /// <summary>
        /// Each branch compares the skill id with one feature value of the six tower types, and the
        /// first match wins. Ids that are zero, negative or unmatched give an empty string.
        /// </summary>
        public static string GetTowerSkillDes(int skillId,int param)
        {
            if (skillId <= 0)
            {
                return ""; 
            }
            else if (skillId == (int)Tower_1_Feature.Trajectory)
            {
                // Count-style features such as trajectory show the raw parameter with no scaling.
                return string.Format("弹道: {0}", param);

            }
            else if (skillId == (int)Tower_1_Feature.AttackSpeed)
            {
                // Example: param 2550 becomes 25.5 after the division, and Math.Floor gives 25, so
                // the text reads 25%.
                return string.Format("攻速: {0}%", Math.Floor(param/100f));

            }
            else if (skillId == (int)Tower_1_Feature.Rebound)
            {
                return string.Format("弹射: {0}", param);
            }
            else if (skillId == (int)Tower_2_Feature.ExplosionRange)
            {
                return string.Format("爆炸范围: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_2_Feature.ExplosionDamage)
            {
                return string.Format("爆炸伤害: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_2_Feature.BurnDamage)
            {
                return string.Format("灼烧伤害: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_3_Feature.SlowRange)
            {
                return string.Format("减速范围: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_3_Feature.SlowRate)
            {
                return string.Format("减速效果: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_3_Feature.Trajectory)
            {
                return string.Format("弹道: {0}", param);
            }
            else if (skillId == (int)Tower_4_Feature.KnockBack)
            {
                return string.Format("击退: {0}", param);
            }
            else if (skillId == (int)Tower_4_Feature.Range)
            {
                return string.Format("范围: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_4_Feature.ReleaseCount)
            {
                return string.Format("释放次数: {0}", param);
            }
            else if (skillId == (int)Tower_5_Feature.LaserDuration)
            {
                // Duration is shown as raw seconds, not divided by 100.
                return string.Format("持续时间: {0}s", param);
            }
            else if (skillId == (int)Tower_5_Feature.ExtraDamage)
            {
                return string.Format("伤害: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_5_Feature.SlowRate)
            {
                return string.Format("减速效果: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_6_Feature.LinkCount)
            {
                return string.Format("闪电链: {0}", param);
            }
            else if (skillId == (int)Tower_6_Feature.ExtraDamage)
            {
                return string.Format("闪电伤害: {0}%", Math.Floor(param / 100f));
            }
            else if (skillId == (int)Tower_6_Feature.LittleLightning)
            {
                return string.Format("小闪电: {0}", param);
            }
            else return "";
        }

        /// <summary>
        /// Overload that takes the skill id and parameter from a Tower config row.
        /// </summary>
        public static string GetTowerSkillDes(Tower tower)
        {
            return GetTowerSkillDes(tower.Skill, tower.SkillParam);
        }

        /// <summary>
        /// Tech type 1 is an attribute tech, described through CommonFunc from the ItemId cast to
        /// ATTRIBUTE_TYPE. Any other type is described by the formatter for its tower type, and an
        /// unmatched tower type gives an empty string.
        /// </summary>
        public static string GetTowerSkillDes(TowerTech towerTech)
        {
            if(towerTech.TechType == 1)
            {
                return CommonFunc.GetAttributeDes((ATTRIBUTE_TYPE)towerTech.TechParams.ItemId, towerTech.TechParams.Count);
            }

            // The int TowerType is cast to TOWER_TYPE, so a value outside the six cases falls
            // through to the empty result.
            switch((TOWER_TYPE)towerTech.TowerType)
            {
                case TOWER_TYPE.TOWER1:
                    return GetTower1TechDes(towerTech);

                case TOWER_TYPE.TOWER2:
                    return GetTower2TechDes(towerTech);

                case TOWER_TYPE.TOWER3:
                    return GetTower3TechDes(towerTech);

                case TOWER_TYPE.TOWER4:
                    return GetTower4TechDes(towerTech);

                case TOWER_TYPE.TOWER5:
                    return GetTower5TechDes(towerTech);

                case TOWER_TYPE.TOWER6:
                    return GetTower6TechDes(towerTech);
            }

            return "";
        }

        /// <summary>
        /// Tech descriptions use a "+" prefix so they read as bonuses, unlike the plain skill
        /// strings above.
        /// </summary>
        static string GetTower1TechDes(TowerTech towerTech)
        {
            if (towerTech.TechType == 1)
            {
                return CommonFunc.GetAttributeDes((ATTRIBUTE_TYPE)towerTech.TechParams.ItemId, towerTech.TechParams.Count);
            }

            // For feature techs, TechParams.ItemId is a feature id and TechParams.Count is the
            // bonus value.
            Tower_1_Feature feature = (Tower_1_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                case Tower_1_Feature.Trajectory: return string.Format("弹道 +{0}", towerTech.TechParams.Count);
                case Tower_1_Feature.AttackSpeed: return string.Format("攻击速度 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_1_Feature.Rebound: return string.Format("弹射 +{0}", towerTech.TechParams.Count);
            }

            return "";
        }

        /// <summary>
        /// Sums Count per feature id over the player's type 2 (feature) techs for one tower type.
        /// Example: two owned rows with the same ItemId and counts 1 and 2 give 3. A null list
        /// gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, int> GetTowerTechFeature(TOWER_TYPE towerType)
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            var towerTechList = GameBase.Locator.DataManager.GetTowerTechDataList((int)towerType);
            if (towerTechList == null) return dic;

            foreach (var item in towerTechList)
            {
                // Each saved entry finds its config row by tower type, tech id and level, so every
                // owned level row adds its own value.
                var towerTechConfig = GameBase.Locator.ConfigManager.GetTowerTech(item.TowerType, item.TechId, item.Level);
                if (towerTechConfig.TechType == 2)
                {
                    // 特性科技
                    var itemValue = towerTechConfig.TechParams;

                    int key = itemValue.ItemId;
                    if (!dic.ContainsKey(key))
                    {
                        // The key is seeded with 0 so the += below works for the first occurrence.
                        dic[key] = 0;
                    }
                    dic[key] += itemValue.Count;

                }
            }

            return dic;
        }

        static string GetTower2TechDes(TowerTech towerTech)
        {
            // Tower 2 to 6 formatters do not check TechType themselves and read ItemId as a
            // feature of their own tower.
            Tower_2_Feature feature = (Tower_2_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                case Tower_2_Feature.ExplosionRange: return string.Format("爆炸范围 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_2_Feature.ExplosionDamage: return string.Format("爆炸伤害 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_2_Feature.BurnDamage: return string.Format("灼烧伤害 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
            }

            return "";
        }

        static string GetTower3TechDes(TowerTech towerTech)
        {
            Tower_3_Feature feature = (Tower_3_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                case Tower_3_Feature.SlowRange: return string.Format("减速范围 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_3_Feature.SlowRate: return string.Format("减速效果 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_3_Feature.Trajectory: return string.Format("弹道 +{0}", towerTech.TechParams.Count);
            }

            return "";
        }

        static string GetTower4TechDes(TowerTech towerTech)
        {
            Tower_4_Feature feature = (Tower_4_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                case Tower_4_Feature.KnockBack: return string.Format("击退 +{0}", towerTech.TechParams.Count);
                case Tower_4_Feature.Range: return string.Format("范围 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_4_Feature.ReleaseCount: return string.Format("释放次数 +{0}", towerTech.TechParams.Count);
            }

            return "";
        }

        static string GetTower5TechDes(TowerTech towerTech)
        {
            Tower_5_Feature feature = (Tower_5_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                // Laser duration is shown in raw seconds, unlike the percentage fields beside it.
                case Tower_5_Feature.LaserDuration: return string.Format("激光持续时间 +{0}s", towerTech.TechParams.Count);
                case Tower_5_Feature.ExtraDamage: return string.Format("额外伤害 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_5_Feature.SlowRate: return string.Format("减速效果 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
            }

            return "";
        }

        static string GetTower6TechDes(TowerTech towerTech)
        {
            Tower_6_Feature feature = (Tower_6_Feature)towerTech.TechParams.ItemId;
            switch (feature)
            {
                case Tower_6_Feature.LinkCount: return string.Format("闪电链 +{0}", towerTech.TechParams.Count);
                case Tower_6_Feature.ExtraDamage: return string.Format("闪电伤害 +{0}%", Math.Floor(towerTech.TechParams.Count / 100f));
                case Tower_6_Feature.LittleLightning: return string.Format("小闪电 +{0}", towerTech.TechParams.Count);
            }

            return "";
        }

        /// <summary>
        /// 获得塔的科技属性 包括所有等级的科技
        /// </summary>
        public static Dictionary<ATTRIBUTE_TYPE, int> GetTowerTechAttribute(int towerType)
        {
            // Works like GetTowerTechFeature but keeps only type 1 (attribute) techs, keyed by
            // ATTRIBUTE_TYPE. Summing over every saved entry is what covers all levels.
            Dictionary<ATTRIBUTE_TYPE, int> dic = new Dictionary<ATTRIBUTE_TYPE, int>();
            var towerTechList = GameBase.Locator.DataManager.GetTowerTechDataList(towerType);
            if (towerTechList == null) return dic;

            foreach (var item in towerTechList)
            {
                var towerTechConfig = GameBase.Locator.ConfigManager.GetTowerTech(item.TowerType, item.TechId, item.Level);
                if (towerTechConfig.TechType == 1)
                {
                    // 属性科技
                    var itemValue = towerTechConfig.TechParams;

                    ATTRIBUTE_TYPE key = (ATTRIBUTE_TYPE)itemValue.ItemId;
                    if (!dic.ContainsKey(key))
                    {
                        dic[key] = 0;
                    }
                    dic[key] += itemValue.Count;

                }
            }

            return dic;
        }

        /// <summary>
        /// Gathers tower ids unlocked by every player level from 1 up to the current level.
        /// </summary>
        public static List<int> GetEnableTowerList()
        {
            List<int> towerList = new List<int>();
            var playerLevel = GameBase.Locator.DataManager.Level;
            // A player level of 0 or below skips the loop and gives an empty list.
            for (int level = 1; level <= playerLevel; level++)
            {
                var towerUnlockIds = GameBase.Locator.ConfigManager.GetPlayerLevel(level).TowerId;
                foreach (var towerId in towerUnlockIds)
                {
                    // Non-positive ids are skipped. An id listed under two levels is added twice,
                    // since nothing removes repeats.
                    if (towerId > 0)
                    {
                        towerList.Add(towerId); // 记录可用塔 ，这些塔 后面可以升级
                    }
                }
            }
            return towerList;
        }

        /// <summary>
        /// 计算当前某类型塔的个数
        /// </summary>
        public static int GetTowerTypeCount(int towerType)
        {
            // Counts saved tower entries whose Type matches; an unknown type gives 0.
            int count = 0;
            foreach(var towerSaveData in GameBase.Locator.DataManager.TowerSaveDataList)
            {
                if(towerSaveData.Type == towerType)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// 计算某类型塔的最大个数
        /// </summary>
        public static int GetTowerTypeMaxCount(int towerType)
        {
            // The cap for a type is the sum of its TowerTypeCountMax entries across all unlocked
            // levels. Example: level 1 grants type 3 a count of 1 and level 4 grants 2, so at
            // player level 5 the max is 3.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            var playerLevel = GameBase.Locator.DataManager.Level;
            for (int level = 1; level <= playerLevel; level++)
            {
                var playerLevelConfig = GameBase.Locator.ConfigManager.GetPlayerLevel(level);
                var list = playerLevelConfig.TowerTypeCountMax;
                foreach (var item in list)
                {
                    if (!dic.ContainsKey(item.ItemId))
                    {
                        dic[item.ItemId] = 0;
                    }
                    dic[item.ItemId] += item.Count;
                }
            }

            // A type that no unlocked level grants has a max of 0.
            if (!dic.TryGetValue(towerType, out int maxCount))
            {
                return 0;
            }

            return maxCount;
        }

        /// <summary>
        /// Maps an int to a DAMAGE_TYPE label; values not listed give an empty string.
        /// </summary>
        public static string GetDamageTypeDes(int damageType)
        {
            switch ((DAMAGE_TYPE)damageType)
            {
                case DAMAGE_TYPE.Physical:
                    return "物理";
                case DAMAGE_TYPE.Fire:
                    return "火焰";
                case DAMAGE_TYPE.Cold:
                    return "冰霜";
                case DAMAGE_TYPE.Pulse:
                    return "脉冲";
                case DAMAGE_TYPE.Electric:
                    return "电磁";
                case DAMAGE_TYPE.Thermal:
                    return "热能";
                default:
                    return "";
            }
        }
    }
}
