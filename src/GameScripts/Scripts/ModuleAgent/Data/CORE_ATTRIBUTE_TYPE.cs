namespace GameScripts.Enum
{
    //属性类型
    //Attribute_Type 表中定义
    public enum CORE_ATTRIBUTE_TYPE
    {
        /// <summary>
        /// 生命值
        /// </summary>
        HP = 1,

        /// <summary>
        /// 伤害减免
        /// </summary>
        DAMAGE_REDUCE = 2,
    }

    //核心科技状态
    public enum CORE_TECH_STATE
    {
        /// <summary>
        /// 已解锁
        /// </summary>
        Unlock = 1
    }
}
