/*
 * Supplies Chinese display names for core attribute types, general attribute types and equipment
 * type numbers through public static dictionaries shared by all readers.
 */
using System.Collections.Generic;
using GameScripts.Enum;


namespace GameScripts
{
    public class StringConfig
    {
        /// <summary>
        /// Only two core attribute types have a name entry here.
        /// </summary>
        public static Dictionary<CORE_ATTRIBUTE_TYPE, string> CoreAttributeNameDic = new Dictionary<CORE_ATTRIBUTE_TYPE, string>()
        {
            {CORE_ATTRIBUTE_TYPE.HP, "核心生命"},
            {CORE_ATTRIBUTE_TYPE.DAMAGE_REDUCE, "核心伤害免伤"},
        };
        
        /// <summary>
        /// The three types ending in PERCENT are labeled as per-ten-thousand ratios, so a shown
        /// value of 10000 stands for 100 percent.
        /// </summary>
        public static Dictionary<ATTRIBUTE_TYPE, string> AttributeNameDic = new Dictionary<ATTRIBUTE_TYPE, string>()
        {
            {ATTRIBUTE_TYPE.HP, "生命"},
            {ATTRIBUTE_TYPE.HP_PERCENT, "生命万分比"},
            {ATTRIBUTE_TYPE.ATTACK, "攻击"},
            {ATTRIBUTE_TYPE.ATTACK_PERCENT, "攻击万分比"},
            {ATTRIBUTE_TYPE.CRIT, "暴击"},
            {ATTRIBUTE_TYPE.CRIT_RESIST, "抗暴"},
            {ATTRIBUTE_TYPE.CRIT_DAMAGE, "暴伤"},
            {ATTRIBUTE_TYPE.TENACITY, "韧性"},
            {ATTRIBUTE_TYPE.PENETRATION, "穿透"},
            {ATTRIBUTE_TYPE.DAMAGE_REDUCE, "免伤"},
            {ATTRIBUTE_TYPE.DAMAGE_INCREASE, "增伤"},
            {ATTRIBUTE_TYPE.DAMAGE_DECREASE, "减伤"},
            {ATTRIBUTE_TYPE.VULNERABILITY, "易伤"},
            {ATTRIBUTE_TYPE.VULNERABILITY_REDUCE, "易伤减免"},
            {ATTRIBUTE_TYPE.SPEED, "移速"},
            {ATTRIBUTE_TYPE.SPEED_PERCENT, "移速万分比"},
            {ATTRIBUTE_TYPE.HASTE, "急速"},
            {ATTRIBUTE_TYPE.ATTACK_RANGE, "攻击范围"},
            {ATTRIBUTE_TYPE.ATTACK_SPEED, "攻击速度"},
        };

        /// <summary>
        /// Keyed by plain int from 1 to 6 rather than an enum, so an equipment type number outside
        /// that range has no name entry.
        /// </summary>
        public static Dictionary<int, string> EquipTypeNameDic = new Dictionary<int, string>()
        {
            { 1, "约束器" },
            { 2, "雷达" },
            { 3, "芯片" },
            { 4, "装甲" },
            { 5, "护盾" },
            { 6, "核心" },
        };
    }
}
