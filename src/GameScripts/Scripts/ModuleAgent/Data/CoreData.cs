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

}
