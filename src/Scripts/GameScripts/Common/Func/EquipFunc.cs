/*
 * Static helpers for tower equipment, split between menu-side checks and battle-time rolls. The
 * menu side reads save data through GameBase.Locator.DataManager and tables through ConfigManager.
 * It reports whether any worn piece can level up, which stored pieces would replace what a tower
 * wears, and which equipment id has four or more copies; EquipTowerQuickly applies the replacement
 * list. Entry generation runs GetEquipEntryDic, then GetRandomEquipEntry, then
 * GetRandomEquipEntryParams, rolling one entry per library id and then that entry's parameters.
 * The battle side looks up a tower agent by guid and walks its EquipEntryList, using IsValidInRate
 * for per-hit chances given in parts per ten thousand.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using System;
    using System.Collections.Generic;
    using cfg;
    using GameData;
    using GameAgent;
    using GameScripts.Enum;
    using UnityEngine;

    /// <summary>
    /// Holds only static methods and keeps no state of its own between calls.
    /// </summary>
    public class EquipFunc
    {
        /// <summary>
        /// 获取装备是否能升级
        /// </summary>
        /// <returns></returns>
        public static bool GetIsEnableEquipUpLevelAllTower()
        {
            // Stops at the first enabled tower with an upgradable piece; an empty tower list
            // yields false.
            foreach(var towerType in TowerFunc.GetEnableTowerList())
            {
                if(GetIsEnableEquipUpLevelTower(towerType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取装备是否能升级
        /// </summary>
        /// <param name="towerType"></param>
        /// <returns></returns>
        public static bool GetIsEnableEquipUpLevelTower(int towerType)
        {
            // 遍历防御塔的装备
            for(var i = 1; i <= 6; i++)
            {
                // 获取装备guid
                var equipGuid =
                    GameBase.Locator.DataManager.GetTowerEquipGuid(towerType,i);
                // Slots are numbered 1 to 6, and a null or empty guid means nothing is worn there,
                // so the slot is skipped rather than looked up.
                if(string.IsNullOrEmpty(equipGuid))
                {
                    continue;
                }
                // Returns at the first slot whose piece can level up, so later slots are not
                // checked.
                if(GetIsEnableEquipUpLevel(equipGuid))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 装备是否能升级
        /// </summary>
        /// <param name="equipGuid"></param>
        /// <returns></returns>
        public static bool GetIsEnableEquipUpLevel(string equipGuid)
        {
            // 获取装备存档数据
            var equipSaveData = GameBase.Locator.DataManager.GetEquipData(equipGuid);
            // A guid with no save record counts as not upgradable instead of failing later on .Id.
            if(equipSaveData == null)
            {
                return false;
            }
            // 获取装备ID
            var equipId = equipSaveData.Id;
            // 获取装备配置表
            var equipConfig = GameBase.Locator.ConfigManager.GetEquip(equipId);
            // 获取装备的等级上限
            var equipLevelLimit = equipConfig.LevelLimit;

            // 判断是否已达上限
            if(equipSaveData.Level >= equipLevelLimit)
            {
                // A level equal to or above the table's LevelLimit means the piece is maxed; level
                // 10 with limit 10 stops here.
                return false;
            }
            // 获取下一等级的配置
            var equipLevelConfig =
                GameBase.Locator.ConfigManager.GetEquipLevel(equipConfig.Type, equipSaveData.Level + 1);
            // 判断材料是否充足
            var isEnough = GameBase.Locator.DataManager.CheckItemEnough(equipLevelConfig.UpgradeCost);
            // CheckItemEnough returns a tuple whose Item1 is the pass flag; the other part is not
            // used here.
            if(!isEnough.Item1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取可合成的装备Id
        /// </summary>
        /// <returns></returns>
        public static (int, Dictionary<int, List<string>>) GetEnableCompositeEquipId()
        {
            // Groups every available piece's guid by equipment id and, in the same pass, records
            // the first id whose group reaches four. With ids 7, 7, 3, 7, 7 in list order, id 7
            // reaches four at the fifth item. The dictionary holds every id, including those with
            // fewer than four copies.
            var equipSaveDataList = GameBase.Locator.DataManager.GetAvailableEquipSaveDataList();
            int compositeEquipId = 0;
            Dictionary<int, List<string>> equipDic = new Dictionary<int, List<string>>();
            foreach(var equipSaveData in equipSaveDataList)
            {
                var equipId = equipSaveData.Id;
                // 若未包含该装备，创建装备key
                if(!equipDic.ContainsKey(equipId))
                {
                    equipDic[equipId] = new List<string>();
                }
                equipDic[equipId].Add(equipSaveData.Guid);
                // Once set, compositeEquipId is not replaced, so the result follows list order
                // rather than picking the largest group; 0 is returned when no id reaches four.
                if(compositeEquipId == 0 && equipDic[equipId].Count >= 4)
                {
                    compositeEquipId = equipId;
                }
            }
            return (compositeEquipId, equipDic);
        }

        /// <summary>
        /// 获取能装备的装备guid列表
        /// </summary>
        /// <param name="towerType"></param>
        /// <returns></returns>
        public static List<string> GetEnableEquipGuidList(int towerType)
        {
            // For each equipment type, picks the highest-quality stored piece this tower may wear,
            // and keeps it only if its slot is empty or it outranks what is worn there.
            List<string> guidList = new List<string>();
            // 塔已穿戴的装备Id
            var equipGuidDic = new Dictionary<int, string>();
            // Worn guids are keyed by slot number 1 to 6, and below the same key is matched
            // against the config Type, so slot number and equipment type have to line up for the
            // comparison to find the worn piece.
            for(var i = 1; i <= 6; i++)
            {
                var equipGuid =
                    GameBase.Locator.DataManager.GetTowerEquipGuid(towerType,i);
                if(!string.IsNullOrEmpty(equipGuid))
                {
                    equipGuidDic[i] = equipGuid;
                }
            }
            var equipSaveDataList = GameBase.Locator.DataManager.GetAvailableEquipSaveDataList();
            var availableEquipDic = new Dictionary<int, EquipSaveData>();
            // 取每种类型装备最高级的
            foreach(var equipSaveData in equipSaveDataList)
            {
                var equipId = equipSaveData.Id;
                var equipConfig = GameBase.Locator.ConfigManager.GetEquip(equipId);
                // 塔限制判断
                if(equipConfig.TowerLimit != 0 && equipConfig.TowerLimit != towerType)
                {
                    // TowerLimit 0 lets any tower wear the piece; any other value must equal
                    // towerType.
                    continue;
                }
                var equipType = equipConfig.Type;
                // Replacement needs strictly higher Quality, so among pieces of one type with
                // equal quality the first in the list is kept; qualities 2, 3, 3 keep the first
                // piece of quality 3.
                if(!availableEquipDic.ContainsKey(equipType) ||
                   GameBase.Locator.ConfigManager.GetEquip(availableEquipDic[equipType].Id).Quality < equipConfig.Quality)
                {
                    availableEquipDic[equipType] = equipSaveData;
                }
            }
            // 判断装备品阶是否高于已穿戴的装备
            foreach(var availableEquipKv in availableEquipDic)
            {
                var equipType = availableEquipKv.Key;
                var availableEquipSaveData = availableEquipKv.Value;
                // Key presence means that slot already holds a worn piece to compare against.
                if(equipGuidDic.ContainsKey(equipType))
                {
                    var equipGuid = equipGuidDic[equipType];
                    var equipSaveData =
                        GameBase.Locator.DataManager.GetEquipSaveData(equipGuid);
                    var equipConfig =
                        GameBase.Locator.ConfigManager.GetEquip(equipSaveData.Value.Id);
                    // Equal quality is not treated as an upgrade, so a tie leaves the worn piece
                    // in place.
                    if(GameBase.Locator.ConfigManager.GetEquip(availableEquipSaveData.Id).Quality > equipConfig.Quality)
                    {
                        guidList.Add(availableEquipSaveData.Guid);
                    }
                }
                else
                {
                    // An empty slot takes the best candidate whatever its quality.
                    guidList.Add(availableEquipSaveData.Guid);
                }
            }
            return guidList;
        }

        /// <summary>
        /// 快速装备
        /// </summary>
        /// <param name="towerType"></param>
        public static void EquipTowerQuickly(int towerType)
        {
            // The whole list is built before any LoadEquipOperation call, so equipping one piece
            // cannot change which others are chosen in this pass.
            var equipGuidList = GetEnableEquipGuidList(towerType);
            foreach(var equipGuid in equipGuidList)
            {
                GameBase.Locator.DataManager.LoadEquipOperation(towerType, equipGuid);
            }
        }

        /// <summary>
        /// 获取装备词条列表
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public static List<int> GetEquipEntryLibList(int equipId)
        {
            // Collects one number per row of the equipment's EntryDic, in row order, reading each
            // row's Count field; GetEquipEntryDic then uses each number as an entry library id.
            var entryDic = GameBase.Locator.ConfigManager.GetEquip(equipId).EntryDic;
            var entryLibIdList = new List<int>();
            foreach(var entry in entryDic)
            {
                entryLibIdList.Add(entry.Count);
            }
            return entryLibIdList;
        }

        /// <summary>
        /// 获取装备词条列表
        /// </summary>
        /// <param name="equipId"></param>
        /// <returns></returns>
        public static Dictionary<int, EquipEntrySaveData> GetEquipEntryDic(int equipId)
        {
            // Rolls a fresh set of entries on every call, so two calls for the same equipment id
            // can give different results.
            return GetEquipEntryDic(GetEquipEntryLibList(equipId));
        }

        /// <summary>
        /// 获取装备词条列表
        /// </summary>
        /// <param name="entryLibId"></param>
        /// <returns></returns>
        public static Dictionary<int, EquipEntrySaveData> GetEquipEntryDic(List<int> entryLibId)
        {
            // Keys start at 1 and follow list order; a library id listed twice gets two
            // independent rolls under separate keys.
            var entryDic = new Dictionary<int, EquipEntrySaveData>();
            var idx = 1;
            foreach(var entryLibIdItem in entryLibId)
            {
                // When a roll yields nothing, the stored value is the default EquipEntrySaveData
                // returned by GetRandomEquipEntry, so readers of this dictionary can meet that
                // value.
                entryDic.Add(idx, GetRandomEquipEntry(entryLibIdItem));
                ++idx;
            }
            return entryDic;
        }

        /// <summary>
        /// 根据装备词条库获取随机的装备词条
        /// </summary>
        /// <param name="entryLibId"></param>
        /// <returns></returns>
        public static EquipEntrySaveData GetRandomEquipEntry(int entryLibId)
        {
            // Each config row of the library contributes its EntryId paired with its Rate, and
            // CommonFunc.GetRandomValue is asked for one result from these pairs.
            var entryConfigList = GameBase.Locator.ConfigManager.GetEquipEntryList(entryLibId);
            // 构建配置与权重的集合
            var entryList = new List<(int, int)>();
            foreach(var entry in entryConfigList)
            {
                entryList.Add((entry.EntryId, entry.Rate));
            }
            // 随机词条
            var entryIdList = CommonFunc.GetRandomValue(entryList, 1);
            // An empty library, or an empty draw, returns default instead of indexing
            // entryIdList[0].
            if(entryIdList.Count == 0)
            {
                // 要使用默认值
                return default;
            }
            var entryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(entryIdList[0]);
            // 随机参数
            var entryParams = GetRandomEquipEntryParams(entryConfig.EntryId);
            return new EquipEntrySaveData(entryConfig.EntryId, entryParams);
        }

        /// <summary>
        /// 获取随机的装备词条参数
        /// </summary>
        /// <param name="equipEntryId"></param>
        /// <returns></returns>
        public static List<int> GetRandomEquipEntryParams(int equipEntryId)
        {
            var equipEntryConfig =
                GameBase.Locator.ConfigManager.GetEquipEntry(equipEntryId);
            // The UsedParams count decides the result's shape: one value is returned as is, two
            // are an inclusive min-max range, and four are two such ranges. Any other count gives
            // an empty list.
            var random = CommonFunc.SharedRandom;
            if(equipEntryConfig.UsedParams.Count == 1)
            {
                return new List<int> { equipEntryConfig.UsedParams[0] };
            }
            if(equipEntryConfig.UsedParams.Count == 4)
            {
                // Each upper bound gets + 1 so the configured maximum can be drawn; UsedParams
                // 500, 1000, 10, 20 yields one value in 500..1000 and one in 10..20.
                var par1 = random.Next(
                    equipEntryConfig.UsedParams[0],
                    equipEntryConfig.UsedParams[1] + 1);
                var par2 = random.Next(
                    equipEntryConfig.UsedParams[2],
                    equipEntryConfig.UsedParams[3] + 1);
                return new List<int>{par1, par2};
            }
            if(equipEntryConfig.UsedParams.Count == 2)
            {
                // A reversed pair such as 800, 500 returns the first value as a fixed result
                // instead of drawing from an empty range.
                if(equipEntryConfig.UsedParams[1] < equipEntryConfig.UsedParams[0])
                {
                    return new List<int>{equipEntryConfig.UsedParams[0]};
                }

                var par1 = random.Next(
                    equipEntryConfig.UsedParams[0],
                    equipEntryConfig.UsedParams[1] + 1);
                return new List<int>{par1};
            }
            return new List<int>();
        }

        /// <summary>
        /// 获取装备词条描述
        /// </summary>
        /// <param name="equipEntryEffectType"></param>
        /// <param name="entryParams"></param>
        /// <returns></returns>
        public static string GetEquipEntryStr(int equipEntryEffectType,List<int> entryParams)
        {
            // 攻击
            if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.AttackPercent)
            {
                // Parameters are in parts per ten thousand and are shown as whole percent through
                // integer division, so 1550 displays as 15%; the color tag is rich text that
                // highlights the number.
                return $"增加攻击 <color=#3ebb5a>{entryParams[0] / 100}%</color>";
            }
            // 攻速
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.AttackSpeedPercent)
            {
                return $"增加攻速 <color=#3ebb5a>{entryParams[0] / 100}%</color>";
            }
            // 3%概率额外造成伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage1)
            {
                return $"3%概率造成额外 <color=#3ebb5a>{entryParams[0] / 100}%</color> 伤害 ";
            }
            // 6%概率额外造成伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage2)
            {
                return $"6%概率造成额外 <color=#3ebb5a>{entryParams[0] / 100}%</color> 伤害 ";
            }
            // 9%概率额外造成伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage3)
            {
                return $"9%概率造成额外 <color=#3ebb5a>{entryParams[0] / 100}%</color> 伤害 ";
            }
            // 概率击杀普通怪
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.KillMonster)
            {
                return $"<color=#3ebb5a>{entryParams[0] / 100}%</color> 概率秒杀普通怪 ";
            }
            // 满血增加攻击
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraAttack1)
            {
                return $"满血时，增加 <color=#3ebb5a>{entryParams[0] / 100}%</color> 额外攻击";
            }
            // 低于30%血量增加攻击
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraAttack2)
            {
                return $"低于30%血量，增加 <color=#3ebb5a>{entryParams[0] / 100}%</color> 额外攻击";
            }
            // 每10次攻击增加攻击
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraAttack3)
            {
                return $"一场战斗中，每进行10次攻击增加 <color=#3ebb5a>{entryParams[0] / 100}%</color> 攻击";
            }
            // 眩晕
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.Stun)
            {
                return $"<color=#3ebb5a>{entryParams[0] / 100}%</color> 概率对敌人（非boss）造成眩晕0.7s";
            }
            // 随机区间
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.DamageAdjust)
            {
                // Reads two parameters as the low and high ends of the range, the same order
                // GetMonsterOnTakeDamageRandomCoefficient draws between.
                return $"防御塔造成的伤害随机进行调整，范围为<color=#3ebb5a>{entryParams[0] / 100}%-{entryParams[1] / 100}%</color>";
            }
            // 额外货币
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.GainCoin)
            {
                return $"攻击时 <color=#3ebb5a>{entryParams[0] / 100}%</color> 几率获得10星际币";
            }
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.GainDiamond)
            {
                return $"攻击时 <color=#3ebb5a>{entryParams[0] / 100}%</color> 几率获得1钻石";
            }
            // 3%概率额外造成怪物当前血量的x%伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage4)
            {
                return $"3%概率额外造成怪物当前血量 <color=#3ebb5a>{entryParams[0] / 100}%</color> 的伤害";
            }
            // 动能塔-弹道弹射
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.Rebound)
            {
                // Flat bonuses like this one do not read entryParams, so an empty parameter list
                // causes no index error here.
                return $"弹道弹射+1（动能塔专用）";
            }
            // 动能塔-额外弹道
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.Trajectory)
            {
                return $"弹道数量+1（动能塔专用）";
            }
            // 导弹塔-爆炸范围
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExplosionRange)
            {
                return $"爆炸范围加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（导弹塔专用）";
            }
            // 导弹塔-爆炸伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExplosionDamage)
            {
                return $"爆炸伤害加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（导弹塔专用）";
            }
            // 冰晶塔-减速范围
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.SlowRange)
            {
                return $"减速范围加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（冰晶塔专用）";
            }
            // 冰晶塔-减速效果
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.SlowRate)
            {
                return $"减速效果加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（冰晶塔专用）";
            }
            // 辐能塔-击退
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.KnockBack)
            {
                return $"击退+1（辐能塔专用）";
            }
            // 辐能塔-弹道范围
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.Range)
            {
                return $"弹道范围加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（辐能塔专用）";
            }
            // 激光塔-持续时间
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.LaserDuration)
            {
                // Laser duration prints the raw parameter with an s suffix, without the /100 used
                // by the other entries.
                return $"激光持续时间加 <color=#3ebb5a>{entryParams[0]}s</color>（激光塔专用）";
            }
            // 激光塔-激光伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage5)
            {
                return $"激光伤害加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（激光塔专用）";
            }
            // 闪电塔-闪电链
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.LinkCount)
            {
                return $"闪电链+1（闪电塔专用）";
            }
            // 闪电塔-随机伤害
            else if(equipEntryEffectType == (int)EQUIP_ENTRY_TYPE.ExtraDamage6)
            {
                return $"闪电伤害加 <color=#3ebb5a>{entryParams[0] / 100}%</color>（闪电塔专用）";
            }
            // Any effect type not listed above falls through to an empty string.
            return "";
        }

        /// <summary>
        /// 获取词条是否有效（达成品阶条件）
        /// </summary>
        /// <param name="equipId"></param>
        /// <param name="entryIndex"></param>
        /// <returns></returns>
        public static bool GetEntryIsValid(int equipId, int entryIndex)
        {
            // entryIndex is 1-based: index 2 reads EntryDic[1].
            var equipConfig = GameBase.Locator.ConfigManager.GetEquip(equipId);
            if(equipConfig.EntryDic.Count >= entryIndex)
            {
                var itemId = equipConfig.EntryDic[entryIndex - 1].ItemId;
                // The row's ItemId is compared as the quality the equipment needs; quality 3
                // against an ItemId of 4 makes the entry inactive.
                return equipConfig.Quality >= itemId;
            }
            // An index past the end of EntryDic counts as invalid.
            return false;
        }

        /// <summary>
        /// 根据万分比概率是否通过
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public static bool IsValidInRate(int rate)
        {
            // Draws from 1 to 10000, so rate is in parts per ten thousand: 300 passes 3% of the
            // time, 0 or less never passes, 10000 or more always passes.
            int randomValue = CommonFunc.SharedRandom.Next(1, 10001);
            return randomValue <= rate;
        }

        /// <summary>
        /// 根据最小最大获取随机整数
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetRandomValue(int min,int max)
        {
            // max + 1 makes the upper bound inclusive, so (5, 5) always returns 5.
            return CommonFunc.SharedRandom.Next(min, max + 1);
        }

        /// <summary>
        /// 获取被攻击者受到伤害提升系数
        /// </summary>
        /// <returns></returns>
        public static float GetMonsterOnTakeDamageIncreaseRate(string towerGuid)
        {
            // Each ExtraDamage1, ExtraDamage2 and ExtraDamage3 entry rolls on its own at 3%, 6%
            // and 9%, and all hits are summed, so two entries can both add in one call.
            float extraRate = 0;
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            // A tower guid not found on the battlefield gives no bonus.
            if(tower == null)
            {
                return extraRate;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                switch(equipEntryConfig.Type)
                {
                    case (int)EQUIP_ENTRY_TYPE.ExtraDamage1:
                    {
                        if(IsValidInRate(300))
                        {
                            // Dividing by 10000f keeps the fraction: a parameter of 5000 adds 0.5
                            // to the rate.
                            float param = equipEntry.UsedParams[0] / 10000f;
                            extraRate += param;
                        }

                        break;
                    }
                    case (int)EQUIP_ENTRY_TYPE.ExtraDamage2:
                    {
                        if(IsValidInRate(600))
                        {
                            float param = equipEntry.UsedParams[0] / 10000f;
                            extraRate += param;
                        }

                        break;
                    }
                    case (int)EQUIP_ENTRY_TYPE.ExtraDamage3:
                    {
                        if(IsValidInRate(900))
                        {
                            float param = equipEntry.UsedParams[0] / 10000f;
                            extraRate += param;
                        }

                        break;
                    }
                }
            }
            return extraRate;
        }

        /// <summary>
        /// 获取被攻击者受到伤害提升附加值(基于被攻击者当前生命)
        /// </summary>
        /// <param name="towerGuid"></param>
        /// <param name="curHp"></param>
        /// <returns></returns>
        public static int GetMonsterOnTakeDamageExtraDamageCurHp(string towerGuid, int curHp)
        {
            // Each ExtraDamage4 entry rolls 3% on its own; a hit adds floor(curHp × parameter /
            // 10000), so curHp 1234 with parameter 500 adds floor(61.7) = 61.
            int extraDamage = 0;
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return extraDamage;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                if(equipEntryConfig.Type == (int)EQUIP_ENTRY_TYPE.ExtraDamage4)
                {
                    if(IsValidInRate(300))
                    {
                        float param = equipEntry.UsedParams[0] / 10000f;
                        extraDamage += Mathf.FloorToInt(curHp * param);
                    }
                }
            }
            return extraDamage;
        }

        /// <summary>
        /// 获取被攻击方是否受到死亡伤害
        /// </summary>
        /// <returns></returns>
        public static bool GetMonsterOnTakeDamageIsInstantKill(string towerGuid,int monsterType)
        {
            // 不可秒杀Boss
            if(monsterType == (int)MONSTER_TYPE.BOSS)
            {
                // Bosses are rejected before the tower lookup, so no roll is made for them.
                return false;
            }
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return false;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                // The kill chance is the entry's first parameter in parts per ten thousand; the
                // first successful KillMonster entry returns, so entries after it are not rolled.
                if(equipEntryConfig.Type == (int)EQUIP_ENTRY_TYPE.KillMonster && IsValidInRate(equipEntry.UsedParams[0]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取塔攻击时获取的物品列表
        /// </summary>
        /// <param name="towerGuid"></param>
        /// <returns></returns>
        public static List<TypeItemValue> GetTowerAttackGainItemList(string towerGuid)
        {
            // Coin and diamond entries roll separately, so one attack can add several items, one
            // per successful entry: 10 Coin or 1 Diamond each.
            List<TypeItemValue> gainItemList = new List<TypeItemValue>();
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return gainItemList;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                switch(equipEntryConfig.Type)
                {
                    // 额外获取货币
                    case (int)EQUIP_ENTRY_TYPE.GainCoin:
                {
                    if(IsValidInRate(equipEntry.UsedParams[0]))
                    {
                        gainItemList.Add(new TypeItemValue((int)ITEM_TYPE.Noraml, (int)VALUE_ITEM_TYPE.Coin, 10));
                    }

                    break;
                }
                    // 获取钻石
                    case (int)EQUIP_ENTRY_TYPE.GainDiamond:
                    {
                        if(IsValidInRate(equipEntry.UsedParams[0]))
                        {
                            gainItemList.Add(new TypeItemValue((int)ITEM_TYPE.Noraml, (int)VALUE_ITEM_TYPE.Diamond, 1));
                        }

                        break;
                    }
                }
            }
            return gainItemList;
        }

        /// <summary>
        /// 获取被攻击目标是否被眩晕
        /// </summary>
        /// <param name="towerGuid"></param>
        /// <param name="monsterType"></param>
        /// <returns></returns>
        public static bool GetMonsterOnTakeDamageIsStun(string towerGuid, int monsterType)
        {
            // 不可眩晕boss
            if(monsterType == (int)MONSTER_TYPE.BOSS)
            {
                // Same order as the instant-kill check: bosses are excluded first, then the first
                // successful Stun roll returns true.
                return false;
            }
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return false;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                if(equipEntryConfig.Type == (int)EQUIP_ENTRY_TYPE.Stun && IsValidInRate(equipEntry.UsedParams[0]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取玩家增加的伤害倍率
        /// </summary>
        /// <returns></returns>
        public static float GetDamageIncreaseEquipEntry(string towerGuid)
        {
            // Sums conditional bonuses from the tower's own state: ExtraAttack1 applies only at
            // full HP, ExtraAttack2 at 30% HP or below, and ExtraAttack3 scales with the attack
            // count.
            float extraRate = 0;
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return extraRate;
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                switch(equipEntryConfig.Type)
                {
                    case (int)EQUIP_ENTRY_TYPE.ExtraAttack1:
                    {
                        // Mathf.Approximately absorbs float rounding, so a HpPercent a hair off 1
                        // still counts as full.
                        if(Mathf.Approximately(tower.HpPercent, 1))
                        {
                            extraRate += equipEntry.UsedParams[0] / 10000f;
                        }

                        break;
                    }
                    case (int)EQUIP_ENTRY_TYPE.ExtraAttack2:
                    {
                        if(tower.HpPercent <= 0.3f)
                        {
                            extraRate += equipEntry.UsedParams[0] / 10000f;
                        }

                        break;
                    }
                    case (int)EQUIP_ENTRY_TYPE.ExtraAttack3:
                    {
                        // The attack count is capped at
                        // CodeConfig.EquipEntryAttackIncreaseByTimesMax; with 7 counted attacks
                        // and parameter 200, the product 1400 is formed in int before dividing,
                        // giving 0.14.
                        int times = Mathf.Min(CodeConfig.EquipEntryAttackIncreaseByTimesMax, tower.AttackIncreaseByAttackTimes);
                        extraRate += times * equipEntry.UsedParams[0] / 10000f;

                        break;
                    }
                }
            }
            return extraRate;
        }

        /// <summary>
        /// 获取防御塔造成的伤害随机调整系数
        /// </summary>
        /// <param name="towerGuid"></param>
        /// <returns></returns>
        public static float GetMonsterOnTakeDamageRandomCoefficient(string towerGuid)
        {
            // 万分比基数
            int randomPermyriad = 10000;
            // 10000 is the value returned when the tower is missing or has no DamageAdjust entry.
            var tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(towerGuid);
            if(tower == null)
            {
                return GameUtils.GetPermyriad(randomPermyriad);
            }
            foreach(var equipEntry in tower.EquipEntryList)
            {
                var equipEntryConfig = GameBase.Locator.ConfigManager.GetEquipEntry(equipEntry.EntryId);
                if(equipEntryConfig.Type == (int)EQUIP_ENTRY_TYPE.DamageAdjust)
                {
                    // Draws a new value between the entry's two parameters, inclusive, on every
                    // call; with several DamageAdjust entries, the last one in the list overrides
                    // the rest.
                    randomPermyriad = GetRandomValue(equipEntry.UsedParams[0], equipEntry.UsedParams[1]);
                }
            }
            return GameUtils.GetPermyriad(randomPermyriad);
        }
    }
}
