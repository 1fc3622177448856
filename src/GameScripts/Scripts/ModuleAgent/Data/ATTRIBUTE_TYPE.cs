namespace GameScripts.Enum
{
    //属性类型
    //Attribute_Type 表中定义
    public enum ATTRIBUTE_TYPE
    {
        /// <summary>
        /// 生命值
        /// </summary>
        HP = 1,

        /// <summary>
        /// 生命值%加成
        /// </summary>
        HP_PERCENT = 2,

        /// <summary>
        /// 攻击力
        /// </summary>
        ATTACK = 3,

        /// <summary>
        /// 攻击力%加成
        /// </summary>
        ATTACK_PERCENT = 4,

        /// <summary>
        /// 暴击概率
        /// </summary>
        CRIT = 5,

        /// <summary>
        /// 降低暴击概率
        /// </summary>
        CRIT_RESIST = 6,

        /// <summary>
        /// 暴击伤害
        /// </summary>
        CRIT_DAMAGE = 7,

        /// <summary>
        /// 韧性
        /// </summary>
        TENACITY = 8,

        /// <summary>
        /// 穿透
        /// </summary>
        PENETRATION = 9,

        /// <summary>
        /// 伤害减免
        /// </summary>
        DAMAGE_REDUCE = 10,

        /// <summary>
        /// 伤害增加力
        /// </summary>
        DAMAGE_INCREASE = 11,

        /// <summary>
        /// 伤害降低
        /// </summary>
        DAMAGE_DECREASE = 12,

        /// <summary>
        /// 易伤
        /// </summary>
        VULNERABILITY = 13,

        /// <summary>
        /// 降低易伤
        /// </summary>
        VULNERABILITY_REDUCE = 14,

        /// <summary>
        /// 速度
        /// </summary>
        SPEED = 15,

        /// <summary>
        /// 速度百分比
        /// </summary>
        SPEED_PERCENT = 16,

        /// <summary>
        /// 减速
        /// </summary>
        HASTE = 17,

        /// <summary>
        /// 攻击范围
        /// </summary>
        ATTACK_RANGE = 18,

        /// <summary>
        /// 攻击速度
        /// </summary>
        ATTACK_SPEED = 19
    }
}
