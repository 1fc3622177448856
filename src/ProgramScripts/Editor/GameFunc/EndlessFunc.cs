using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameData;

namespace GameScripts.GameFunc
{
    public class EndlessFunc
    {
        public static EndlessSaveData ReviveData;
        public static bool IsCrit(string towerGuid)
        {
            var agent = Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if (agent == null) return false;
            float rate = agent.CritRate;
            return UnityEngine.Random.Range(0, 10001) < rate * 10000f;
        }

        public static bool IsTowerAttribute(int entryEffectType)
        {
            switch (entryEffectType)
            {
                case (int)ENDLESS_EFFECT_TYPE.ATTACK: return true;
                case (int)ENDLESS_EFFECT_TYPE.HP_INCREASE: return true;
                case (int)ENDLESS_EFFECT_TYPE.CRI_INCREASE: return true;
                case (int)ENDLESS_EFFECT_TYPE.CRI_DAMAGE_INCREASE: return true;
                case (int)ENDLESS_EFFECT_TYPE.DEFENCE: return true;
            }
            return false;
        }

        public static int TowerEntryConvert(int entryEffectType)  // 词条条件转换为塔的属性枚举
        {
            switch (entryEffectType)
            {
                case (int)ENDLESS_EFFECT_TYPE.BULLET: return (int)ATTRIBUTE_TYPE.SHOOT_NUM;
                case (int)ENDLESS_EFFECT_TYPE.ATTACK_SPEED: return (int)ATTRIBUTE_TYPE.ATTACK_CD;
                case (int)ENDLESS_EFFECT_TYPE.BOUNCE: return (int)ATTRIBUTE_TYPE.BOUNCE_COUNT;
                case (int)ENDLESS_EFFECT_TYPE.BOMB_RANGE: return (int)ATTRIBUTE_TYPE.BOMB_SIZE;
                case (int)ENDLESS_EFFECT_TYPE.BOMB_DAMAGE_INCREASE: return (int)ATTRIBUTE_TYPE.BOMB_DAMAGE;
                case (int)ENDLESS_EFFECT_TYPE.FIRE_DAMAGE_INCREASE: return (int)ATTRIBUTE_TYPE.FIRE_DAMAGE;
                case (int)ENDLESS_EFFECT_TYPE.SLOW_RANGE_INCREASE: return (int)ATTRIBUTE_TYPE.SLOW_RANGE;
                case (int)ENDLESS_EFFECT_TYPE.SLOW_EFFECT_INCREASE: return (int)ATTRIBUTE_TYPE.SLOW;
                case (int)ENDLESS_EFFECT_TYPE.SHOOT_SPEED: return (int)ATTRIBUTE_TYPE.SHOOT_SPEED;
                case (int)ENDLESS_EFFECT_TYPE.KNOCK_BACK: return (int)ATTRIBUTE_TYPE.KNOCK_BACK;
                case (int)ENDLESS_EFFECT_TYPE.ATTACK_RANGE: return (int)ATTRIBUTE_TYPE.ATTACK_RANGE;
                case (int)ENDLESS_EFFECT_TYPE.SKILL_DAMAGE_INCREASE: return (int)ATTRIBUTE_TYPE.SKILL_NUM;
                case (int)ENDLESS_EFFECT_TYPE.SKILL_RELEASE_TIME: return (int)ATTRIBUTE_TYPE.SKILL_DURATION;
                case (int)ENDLESS_EFFECT_TYPE.FROST_DAMAGE_INCREASE: return (int)ATTRIBUTE_TYPE.SKILL_DAMAGE;
                case (int)ENDLESS_EFFECT_TYPE.FROST_SLOW_INCREASE: return (int)ATTRIBUTE_TYPE.FROST;
                case (int)ENDLESS_EFFECT_TYPE.FORK_LIGHTNING: return (int)ATTRIBUTE_TYPE.FORK_LIGHTNING;
                case (int)ENDLESS_EFFECT_TYPE.LIGHTNING_DAMAGE_INCREASE: return (int)ATTRIBUTE_TYPE.FORK_LIGHTNING_DAMAGE;
                case (int)ENDLESS_EFFECT_TYPE.SMALL_LIGHTNING: return (int)ATTRIBUTE_TYPE.SKILL_HURT_COUNT;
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
            var l= CommonFunc.GetRandomValue(dataList, 1);
            if(l.Count > 0)
            {
                return l[0];
            }
            return 0;
        }

        public static string GetEntryDes(int entryId)
        {
            var cfg = Locator.ConfigManager.GetEndlessEntry(entryId);
            string ret = "";
            string towerName = "所有防御塔";
            if(cfg.TowerType != 0)
            {
                var towerCfg = Locator.ConfigManager.GetTower(cfg.TowerType, 1);
                towerName = towerCfg.Name;
            }
            switch ((ENDLESS_EFFECT_TYPE)cfg.EffectType)
            {
                case ENDLESS_EFFECT_TYPE.BUY_TOWER:
                    var towerCfg = Locator.ConfigManager.GetTower(cfg.EffectValue, 1);
                    ret = $"建造{towerCfg.Name}";
                    break;
                case ENDLESS_EFFECT_TYPE.BULLET:
                    ret = $"{towerName}增加{cfg.EffectValue}弹道";
                    break;
                case ENDLESS_EFFECT_TYPE.ATTACK_SPEED:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%攻速";
                    break;
                case ENDLESS_EFFECT_TYPE.BOUNCE:
                    ret = $"{towerName}增加{cfg.EffectValue}弹射";
                    break;
                case ENDLESS_EFFECT_TYPE.BOMB_RANGE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%爆炸范围";
                    break;
                case ENDLESS_EFFECT_TYPE.BOMB_DAMAGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%爆炸伤害";
                    break;
                case ENDLESS_EFFECT_TYPE.FIRE_DAMAGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%灼烧伤害";
                    break;
                case ENDLESS_EFFECT_TYPE.SLOW_RANGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%减速范围";
                    break;
                case ENDLESS_EFFECT_TYPE.SLOW_EFFECT_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%减速效果";
                    break;
                case ENDLESS_EFFECT_TYPE.SHOOT_SPEED:
                    ret = $"{towerName}增加{cfg.EffectValue}弹道";
                    break;
                case ENDLESS_EFFECT_TYPE.KNOCK_BACK:
                    ret = $"{towerName}增加{cfg.EffectValue}击退";
                    break;
                case ENDLESS_EFFECT_TYPE.ATTACK_RANGE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%弹道范围";
                    break;
                case ENDLESS_EFFECT_TYPE.SKILL_DAMAGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue}释放次数";
                    break;
                case ENDLESS_EFFECT_TYPE.SKILL_RELEASE_TIME:
                    ret = $"{towerName}增加{cfg.EffectValue}s持续时间";
                    break;
                case ENDLESS_EFFECT_TYPE.FROST_DAMAGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue / 100}%伤害";
                    break;
                case ENDLESS_EFFECT_TYPE.FROST_SLOW_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue / 100}%减速";
                    break;
                case ENDLESS_EFFECT_TYPE.FORK_LIGHTNING:
                    ret = $"{towerName}增加{cfg.EffectValue}闪电链";
                    break;
                case ENDLESS_EFFECT_TYPE.LIGHTNING_DAMAGE_INCREASE:
                    ret = $"{towerName}增加{cfg.EffectValue/100}%闪电伤害";
                    break;
                case ENDLESS_EFFECT_TYPE.SMALL_LIGHTNING:
                    ret = $"{towerName}增加{cfg.EffectValue}小闪电";
                    break;
                case ENDLESS_EFFECT_TYPE.ATTACK:
                    ret = $"{towerName}伤害增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_EFFECT_TYPE.LEVEL_UP:
                    ret = $"{towerName}升级: {cfg.EffectValue}级";
                    break;
                case ENDLESS_EFFECT_TYPE.HP_INCREASE:
                    ret = $"{towerName}生命值增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_EFFECT_TYPE.CRI_INCREASE:
                    ret = $"{towerName}暴击率增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_EFFECT_TYPE.CRI_DAMAGE_INCREASE:
                    ret = $"{towerName}暴击伤害增加: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_EFFECT_TYPE.DEFENCE:
                    ret = $"{towerName}受到伤害减免: {cfg.EffectValue / 100}%";
                    break;
                case ENDLESS_EFFECT_TYPE.HP_RESTORE:
                    ret = $"基地生命值恢复: {cfg.EffectValue / 100}%";
                    break;
                default:
                    ret = "未知效果";
                    break;
            }
            return ret;
        }
        public static bool GetIsNewTodayEndless()
        {
            var lastTime = GameUtils.FromUnixTimestamp(Locator.DataManager.GetTimestampValue((int)TIMESTAMP_TYPE.LAST_ENDLESS_TIME));
            return lastTime.Date != System.DateTime.Today.Date;
        }


        public static int GetTodayLeftEndlessCount()
        {
            var cfg = Locator.ConfigManager.GetGlobalConfig();
            if (GetIsNewTodayEndless())
            {
                Locator.DataManager.SetCommonValueOperation((int)COMMON_VALUE_TYPE.ENDLESS_COUNT, 0);
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.LAST_ENDLESS_TIME, 
                    GameUtils.GetUnixTimestamp(System.DateTime.Now));
                return cfg.EndlessCount;
            }
            else
            {
                var count = Locator.DataManager.GetCommonValue((int)COMMON_VALUE_TYPE.ENDLESS_COUNT);
                return cfg.EndlessCount- count;
            }
        }

        public static Dictionary<int, float> GetDamageTypeRateDic(int count, int value) {
            List<(int key, int weight)> dataList = new();
            dataList.Add(((int)DAMAGE_TYPE.NORMAL, 1));
            dataList.Add(((int)DAMAGE_TYPE.ICE, 1));
            dataList.Add(((int)DAMAGE_TYPE.FIRE, 1));
            dataList.Add(((int)DAMAGE_TYPE.BOMB, 1));
            dataList.Add(((int)DAMAGE_TYPE.LIGHTNING, 1));
            dataList.Add(((int)DAMAGE_TYPE.EXPLODE, 1));
            var l = CommonFunc.GetRandomValue(dataList, count);
            Dictionary<int, float> ret = new();
            foreach (var i in l)
            {
                ret[i] = GameUtils.GetPermyriad(value);
            }
            return ret;
        }
     }
}
