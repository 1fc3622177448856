/*
 * Helpers for achievements and treasure collections that read config through Locator.ConfigManager
 * and player progress through Locator.DataManager. The achievement helpers build icon names,
 * unlock checks and format templates whose {0} slot the caller fills. The treasure helpers look up
 * bond attributes at the saved level, total the experience of consumed collections, detect the
 * bond level cap, and merge all collection and bond attributes into one table. The daily treasure
 * hunt count is reset lazily: the first query on a new day zeroes the stored count and stamps the
 * time.
 */
using System.Collections.Generic;
using GameBase;
using cfg;
using GameScripts.Enum;
using GameScripts.GameData;
namespace GameScripts.GameFunc
{
    public class CollectionFunc
    {
        public static string GetAchievementIcon(int type)
        {
            return "achieve_" + type; // 图标
        }
        public static bool GetIsAchievementUnlock(int id)
        {
            var cfg = Locator.ConfigManager.GetAchievement(id);
            // An achievement is unlocked once the accumulated value for its type reaches its first
            // parameter; for example, 100 kills against a threshold of 100 counts as unlocked.
            return Locator.DataManager.GetAchievementValue(cfg.Type) >= cfg.AchievementParams[0];
        }
        // Q : 为什么不直接在图层写？
        // A : 因为这个文字过于复杂, 汉语的语序和英语的语序有区别, 不利于工具化！而且需要使用格式化，不利于配置化！每次新增成就都需要写combine，成本太高。
        public static string GetAchievementDes( int type)
        {
            // Returns a template with a {0} slot for the caller to format; any type not listed
            // gives an empty string.
            switch((ACHIEVEMENT_TYPE)type)
            {
                case ACHIEVEMENT_TYPE.KillMonster:return  "累计击杀 {0} 只怪物";
                case ACHIEVEMENT_TYPE.CoreDestroyed:return "基地爆炸 {0} 次";
                case ACHIEVEMENT_TYPE.TowerDestroyed: return "塔损坏 {0} 次";
                case ACHIEVEMENT_TYPE.StagePass: return "通关关卡 {0}";
                case ACHIEVEMENT_TYPE.ThreeStarPass: return "无伤通关关卡 {0} 次";
                case ACHIEVEMENT_TYPE.EquipTotalLevel: return "防御塔插件总等级达到 {0}";
                case ACHIEVEMENT_TYPE.LoginTotalDay: return "登录总共 {0} 天";
                case ACHIEVEMENT_TYPE.EndlessPass: return "无尽关卡达到 {0} 轮次";
                case ACHIEVEMENT_TYPE.WatchAd: return "观看广告 {0} 次";
                case ACHIEVEMENT_TYPE.DiamondConsume: return "累计消耗钻石 {0} 个";
                case ACHIEVEMENT_TYPE.ShopRefresh: return "商店刷新 {0} 次";
                default:  return "";
            }
        }
        public static string GetEffectDes(int type)
        {
            switch ((ACHIEVEMENT_EFFECT_TYPE)type)
            {
                case ACHIEVEMENT_EFFECT_TYPE.ExtraDamage: return "所有怪物受到的伤害+{0}";
                case ACHIEVEMENT_EFFECT_TYPE.CoreDefence: return "核心伤害减免+{0}";
                case ACHIEVEMENT_EFFECT_TYPE.TowerDefence: return "防御塔伤害减免+{0}";
                default: return "";
            }
        }
        public static List<ItemValue> GetTreasureCollectionAttributeList(int bondId)
        {
            // Level 1 is the fallback when the returned save data belongs to a different bond id;
            // otherwise the saved level picks the config row.
            int level = 1;
            var saveData = Locator.DataManager.GetTreasureBondSaveData(bondId);
            if (saveData.BondId == bondId)
            {
                level = saveData.Level;
            }

            return Locator.ConfigManager.GetTreasureBond(bondId, level).Attribute;
        }
        public static int  GetTreasureCollectionExp(List<TypeItemValue> consumeList)
        {
            // Each consumed entry adds its per-unit Exp times its Count; for example, Exp 10 × 3
            // plus Exp 5 × 2 gives 40. An empty list gives 0.
            int exp = 0;
            foreach(var consume in consumeList)
            {
                var cfg = Locator.ConfigManager.GetTreasureCollection(consume.ItemId);
                exp += cfg.Exp * consume.Count;
            }
            return exp;
        }

        public static bool GetIsTreasureBondMaxLevel(int bondId)
        {
            // Looks up the config row one level above the saved level. A null row means no further
            // level exists, so the bond is at its max.
            int level = Locator.DataManager.GetTreasureBondSaveData(bondId).Level + 1;
            return Locator.ConfigManager.GetTreasureBond(bondId, level) == null;
        }
        public static Dictionary<ATTRIBUTE_TYPE, int> GetCollectionAttribute()
        {
            // Attribute counts from every owned collection and from each bond at its saved level
            // are summed per attribute type. For example, a collection giving 100 attack and a
            // bond giving 50 attack yield 150.
            Dictionary<ATTRIBUTE_TYPE,int> dic = new();
            foreach (var collection in Locator.DataManager.GetTreasureCollectionIdList())
            {
                var cfg = Locator.ConfigManager.GetTreasureCollection(collection);
                foreach(var att in cfg.Attribute)
                {
                    if(dic.ContainsKey((ATTRIBUTE_TYPE)att.ItemId))
                    {
                        dic[(ATTRIBUTE_TYPE)att.ItemId] += att.Count;
                    }
                    else
                    {
                        dic.Add((ATTRIBUTE_TYPE)att.ItemId, att.Count);
                    }
                }
            }
            foreach (var bond in Locator.DataManager.GetTreasureBondSaveDataList())
            {
                var cfg = Locator.ConfigManager.GetTreasureBond(bond.BondId, bond.Level);
                foreach (var att in cfg.Attribute)
                {
                    if (dic.ContainsKey((ATTRIBUTE_TYPE)att.ItemId))
                    {
                        dic[(ATTRIBUTE_TYPE)att.ItemId] += att.Count;
                    }
                    else
                    {
                        dic.Add((ATTRIBUTE_TYPE)att.ItemId, att.Count);
                    }
                }
            }
            return dic;
        }

        public static bool GetIsNewTodayTreasureCount()
        {
            var lastTime = GameUtils.FromUnixTimestamp(Locator.DataManager.GetTimestampValue((int)TIMESTAMP_TYPE.TreasureHuntCount));
            // Only calendar dates are compared, so any earlier time today counts as the same day.
            return lastTime.Date != System.DateTime.Today.Date;
        }
        public static int GetTodayLeftTreasureHuntCount()
        {
            var cfg = Locator.ConfigManager.GetTreasureBase();
            // This call has side effects. On the first call of a new day it zeroes the stored hunt
            // count, records now as the timestamp and returns the full DayCountLimit. Later calls
            // that day return the limit minus the stored count; for example, a limit of 5 with 2
            // used gives 3.
            if (GetIsNewTodayTreasureCount())
            {
                Locator.DataManager.SetCommonValueOperation((int)COMMON_VALUE_TYPE.TreasureHuntCount, 0);
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.TreasureHuntCount, 
                    GameUtils.GetUnixTimestamp(System.DateTime.Now));
                return cfg.DayCountLimit;
            }
            else
            {
                var count = Locator.DataManager.GetCommonValue((int)COMMON_VALUE_TYPE.TreasureHuntCount);
                return cfg.DayCountLimit- count;
            }
        }
    }
}
