/*
 * Rules and text for endless mode. It covers crit rolls for towers, classification and conversion
 * of entry effect types into tower feature values, weighted draws of entries, entry descriptions,
 * the daily endless attempt count and random damage type bonuses. Entry draws build (EntryId,
 * Rate) lists from config and hand them to CommonFunc.GetRandomValue, so each draw is weighted and
 * has no repeats. The daily count uses the same lazy reset as the treasure hunt count: the first
 * query on a new day zeroes it and stamps the time.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameData;

namespace GameScripts.GameFunc
{
    public class EndlessFunc
    {
        /// <summary>
        /// The field is static, so a single value is shared by every caller.
        /// </summary>
        public static EndlessSaveData ReviveData;
        public static bool IsCrit(string towerGuid)
        {
            var agent = Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            // A tower guid that is not found on the battlefield never crits.
            if (agent == null) return false;
            float rate = agent.CritRate;
            // CritRate is a fraction scaled to 0..10000. The integer overload of Random.Range
            // excludes its upper bound, so rolls run from 0 through 10000. A rate of 0.25 crits on
            // rolls 0 to 2499, which is 2500 of 10001 values.
            return UnityEngine.Random.Range(0, 10001) < rate * 10000f;
        }

        public static bool IsTowerAttribute(int entryEffectType)
        {
            // Returns true only for the five entry types that change general tower stats;
            // per-tower effect types and all other types return false.
            switch (entryEffectType)
            {
                case (int)ENDLESS_ENTRY_TYPE.TowerDamageIncrease: return true;
                case (int)ENDLESS_ENTRY_TYPE.TowerHpIncrease: return true;
                case (int)ENDLESS_ENTRY_TYPE.TowerCritRate: return true;
                case (int)ENDLESS_ENTRY_TYPE.TowerCritDamage: return true;
                case (int)ENDLESS_ENTRY_TYPE.TowerHitDecrease: return true;
            }
            return false;
        }

        public static int TowerEntryConvert(int entryEffectType)  // 词条条件转换为塔的属性枚举
        {
            switch (entryEffectType)
            {
                case (int)ENDLESS_ENTRY_TYPE.Tower1Effect1: return (int)Tower_1_Feature.Trajectory;
                case (int)ENDLESS_ENTRY_TYPE.Tower1Effect2: return (int)Tower_1_Feature.AttackSpeed;
                case (int)ENDLESS_ENTRY_TYPE.Tower1Effect3: return (int)Tower_1_Feature.Rebound;
                case (int)ENDLESS_ENTRY_TYPE.Tower2Effect1: return (int)Tower_2_Feature.ExplosionRange;
                case (int)ENDLESS_ENTRY_TYPE.Tower2Effect2: return (int)Tower_2_Feature.ExplosionDamage;
                case (int)ENDLESS_ENTRY_TYPE.Tower2Effect3: return (int)Tower_2_Feature.BurnDamage;
                case (int)ENDLESS_ENTRY_TYPE.Tower3Effect1: return (int)Tower_3_Feature.SlowRange;
                case (int)ENDLESS_ENTRY_TYPE.Tower3Effect2: return (int)Tower_3_Feature.SlowRate;
                case (int)ENDLESS_ENTRY_TYPE.Tower3Effect3: return (int)Tower_3_Feature.Trajectory;
                case (int)ENDLESS_ENTRY_TYPE.Tower4Effect1: return (int)Tower_4_Feature.KnockBack;
                // This entry maps to the general ATTACK_RANGE attribute rather than to a
                // Tower_4_Feature value.
                case (int)ENDLESS_ENTRY_TYPE.Tower4Effect2: return (int)ATTRIBUTE_TYPE.ATTACK_RANGE;
                case (int)ENDLESS_ENTRY_TYPE.Tower4Effect3: return (int)Tower_4_Feature.ReleaseCount;
                case (int)ENDLESS_ENTRY_TYPE.Tower5Effect1: return (int)Tower_5_Feature.LaserDuration;
                case (int)ENDLESS_ENTRY_TYPE.Tower5Effect2: return (int)Tower_5_Feature.ExtraDamage;
                case (int)ENDLESS_ENTRY_TYPE.Tower5Effect3: return (int)Tower_5_Feature.SlowRate;
                case (int)ENDLESS_ENTRY_TYPE.Tower6Effect1: return (int)Tower_6_Feature.LinkCount;
                case (int)ENDLESS_ENTRY_TYPE.Tower6Effect2: return (int)Tower_6_Feature.ExtraDamage;
                case (int)ENDLESS_ENTRY_TYPE.Tower6Effect3: return (int)Tower_6_Feature.LittleLightning;
                // Types with no matching tower feature give 0.
                default: return 0;
            }
        }

        public static List<int> GetFirstRandomCellIdList()
        {
            var cfgList = Locator.ConfigManager.GetEndlessEntryList((int)ENDLESS_ENTRY_TYPE.FIRST);
            List<(int, int)> dataList = new();
            foreach (var cfg in cfgList)
            {
                dataList.Add((cfg.EntryId,cfg.Rate));
            }
            // Draws three distinct FIRST entries weighted by Rate; fewer come back if the category
            // has fewer drawable entries.
            return CommonFunc.GetRandomValue(dataList, 3);
        }

        public static int GetInitEntryByTowerType(int towerType)
        {
            var cfgList = Locator.ConfigManager.GetEndlessEntryList((int)ENDLESS_ENTRY_TYPE.NORMAL);
            List<(int, int)> dataList = new();
            foreach (var cfg in cfgList)
            {
                if(cfg.TowerType == towerType)
                {
                    dataList.Add((cfg.EntryId, cfg.Rate));
                }
            }
            // Only NORMAL entries of the given tower type are candidates. With none, or only
            // zero-rate ones, the draw is empty and 0 is returned.
            var entryIdList = CommonFunc.GetRandomValue(dataList, 1);
            if(entryIdList.Count > 0)
            {
                return entryIdList[0];
            }
            return 0;
        }

        public static string GetEntryDes(int entryId)
        {
            var cfg = Locator.ConfigManager.GetEndlessEntry(entryId);
            string ret = "";
            // A TowerType of 0 means the entry applies to all towers; otherwise the name comes
            // from that tower's level 1 config.
            string towerName = "所有防御塔";
            if(cfg.TowerType != 0)
            {
                var towerCfg = Locator.ConfigManager.GetTower(cfg.TowerType, 1);
                towerName = towerCfg.Name;
            }
            switch ((ENDLESS_ENTRY_TYPE)cfg.EffectType)
            {
                case ENDLESS_ENTRY_TYPE.Tower:
                    // For a build entry, EffectValue is a tower type rather than an amount, and
                    // that tower's level 1 name is shown.
                    var towerCfg = Locator.ConfigManager.GetTower(cfg.EffectValue, 1);
                    ret = $"建造{towerCfg.Name}";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower1Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue}弹道";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower1Effect2:
                    // Percentage effects are stored in hundredths of a percent and shown after
                    // integer division, so 2500 reads as 25%. Counts and seconds are shown as
                    // stored.
                    ret = $"{towerName}增加{cfg.EffectValue/100}%攻速";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower1Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue}弹射";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower2Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%爆炸范围";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower2Effect2:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%爆炸伤害";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower2Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%灼烧伤害";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower3Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%减速范围";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower3Effect2:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%减速效果";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower3Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue}弹道";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower4Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue}击退";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower4Effect2:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%弹道范围";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower4Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue}释放次数";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower5Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue}s持续时间";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower5Effect2:
                    ret = $"{towerName}增加{cfg.EffectValue / 100}%伤害";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower5Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue / 100}%减速";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower6Effect1:
                    ret = $"{towerName}增加{cfg.EffectValue}闪电链";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower6Effect2:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%闪电伤害";
                    break;
                case ENDLESS_ENTRY_TYPE.Tower6Effect3:
                    ret = $"{towerName}增加{cfg.EffectValue}小闪电";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerDamageIncrease:
                    ret = $"{towerName}伤害增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerLevelUp:
                    ret = $"{towerName}升级: {cfg.EffectValue}级";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerHpIncrease:
                    ret = $"{towerName}生命值增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerCritRate:
                    ret = $"{towerName}暴击率增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerCritDamage:
                    ret = $"{towerName}暴击伤害增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_ENTRY_TYPE.TowerHitDecrease:
                    ret = $"{towerName}受到伤害减免: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_ENTRY_TYPE.CoreHpRecover:
                    ret = $"基地生命值恢复: {cfg.EffectValue / 100}%";
                    break;
                default:
                    // Unrecognised effect types get fixed fallback text rather than an empty
                    // string.
                    ret = "未知效果";
                    break;
            }
            return ret;
        }
        public static bool GetIsNewTodayEndless()
        {
            var lastTime = GameUtils.FromUnixTimestamp(Locator.DataManager.GetTimestampValue((int)TIMESTAMP_TYPE.EndlessBattleCount));
            // Only calendar dates are compared, so any earlier time today counts as today.
            return lastTime.Date != System.DateTime.Today.Date;
        }


        public static int GetTodayLeftEndlessCount()
        {
            var cfg = Locator.ConfigManager.GetGlobalConfig();
            // Calling this writes state. On a new day it resets the used count to 0, records now
            // as the timestamp and returns the full EndlessCount from the global config.
            if (GetIsNewTodayEndless())
            {
                Locator.DataManager.SetCommonValueOperation((int)COMMON_VALUE_TYPE.EndlessBattleCount, 0);
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.EndlessBattleCount, 
                    GameUtils.GetUnixTimestamp(System.DateTime.Now));
                return cfg.EndlessCount;
            }
            else
            {
                var count = Locator.DataManager.GetCommonValue((int)COMMON_VALUE_TYPE.EndlessBattleCount);
                // Otherwise the remaining attempts are the configured count minus those used; for
                // example, 3 allowed with 1 used leaves 2.
                return cfg.EndlessCount- count;
            }
        }

        public static Dictionary<int, float> GetDamageTypeRateDic(int count, int value) {
            List<(int key, int weight)> dataList = new();
            // All six damage types carry equal weight, so every subset of size count is equally
            // likely. A count above six still yields at most six types.
            dataList.Add(((int)DAMAGE_TYPE.Physical, 1));
            dataList.Add(((int)DAMAGE_TYPE.Cold, 1));
            dataList.Add(((int)DAMAGE_TYPE.Fire, 1));
            dataList.Add(((int)DAMAGE_TYPE.Pulse, 1));
            dataList.Add(((int)DAMAGE_TYPE.Electric, 1));
            dataList.Add(((int)DAMAGE_TYPE.Thermal, 1));
            var damageTypeList = CommonFunc.GetRandomValue(dataList, count);
            Dictionary<int, float> ret = new();
            foreach (var damageType in damageTypeList)
            {
                // Each chosen type gets the same value, converted by GameUtils.GetPermyriad. The
                // keys are distinct because the draw never repeats.
                ret[damageType] = GameUtils.GetPermyriad(value);
            }
            return ret;
        }
     }
}
