using System;

namespace GameScripts.Enum
{
    /// <summary>
    /// Tower types 1 to 6 pair by name with Tower_1_Feature through Tower_6_Feature.
    /// </summary>
    public enum TOWER_TYPE
    {
        TOWER1 = 1,
        TOWER2 = 2,
        TOWER3 = 3,
        TOWER4 = 4,
        TOWER5 = 5,
        TOWER6 = 6
    }
    
    /// <summary>
    /// 风暴塔特性相关 技能组
    /// </summary>
    public enum Tower_1_Feature
    {
        /// <summary>
        /// Feature values run 1 to 18 across all six feature enums without overlap, so one integer
        /// names both the feature and its tower.
        /// </summary>
        Trajectory=1,//弹道形状
        AttackSpeed=2,//增加%攻速
        Rebound=3,//可达到回弹次数
    }

    /// <summary>
    /// 闪电塔特性相关 技能组
    /// </summary>
    public enum Tower_2_Feature
    {
        ExplosionRange = 4,//爆炸范围
        ExplosionDamage=5,//爆炸伤害
        BurnDamage=6,//灼烧伤害
    }
    
    /// <summary>
    /// 神圣塔特性相关
    /// </summary>
    public enum Tower_3_Feature
    {
        SlowRange = 7,//减速范围
        SlowRate=8, // 减速比例
        Trajectory=9,//弹道形状
    }
    
    /// <summary>
    /// 超魔塔特性相关
    /// </summary>
    public enum Tower_4_Feature
    {
        KnockBack = 10,//击退距离
        Range=11,// 阵Rang
        ReleaseCount=12,// 弹体数量
    }
    
    /// <summary>
    /// 等离子塔特性相关
    /// </summary>
    public enum Tower_5_Feature
    {
        LaserDuration = 13,// 激光时间
        ExtraDamage=14,// 额外伤害
        SlowRate=15,//减速比例
    }
    
    /// <summary>
    /// 雷神塔
    /// </summary>
    public enum Tower_6_Feature
    {
        LinkCount = 16,// 同时攻击最大数量
        ExtraDamage=17,// 额外伤害 最近数量
        LittleLightning=18 ,// 小电花
    }
}
