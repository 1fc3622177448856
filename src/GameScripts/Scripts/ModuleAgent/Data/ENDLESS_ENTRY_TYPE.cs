namespace GameScripts.Enum
{
    /// <summary>
    /// Endless_Entry_Type表    EndlessTree
    /// </summary>
    public enum ENDLESS_ENTRY_TYPE
    {
        /// <summary>
        /// 1重置  所有炮塔  +n级  挑选三个
        /// </summary>
        Tower =1,
        
        // 1级
        // 词条 触发特定 1/2/3为炮台类型
        // 2 8  14 风暴塔攻速增加万 n   闪电塔攻速增加万 n  神域塔攻速增加万 n 
        Tower1Effect1=2,
        /// <summary>
        /// Effect values run consecutively from 2 to 19, three per group. They come from the
        /// Endless_Entry_Type table, so renumbering breaks matching with config data.
        /// </summary>
        Tower1Effect2=3,
        Tower1Effect3 =4,
        
        // 3  9  15 风暴塔穿透 n      闪电塔穿透 n     神域塔穿透 n    
        Tower2Effect1=5,
        Tower2Effect2=6,
        Tower2Effect3=7,

        // 4  10  16  风暴塔回弹 n     闪电塔回弹 n    神域塔回弹 n 
        Tower3Effect1=8,
        Tower3Effect2=9,
        Tower3Effect3=10,
        
        // 5  11  17  烈焰塔爆炸范围增加万 n  冰霜塔减速范围增加万 n 脉冲塔伤害偏移范围万 n 
        Tower4Effect1=11,
        /// <summary>
        /// Each group's Effect1, Effect2 and Effect3 occupy one contiguous block of three values.
        /// </summary>
        Tower4Effect2=12,
        Tower4Effect3=13,
        
        // 6  12  18 烈焰塔爆炸伤害增伤 n 冰霜塔减速效果增加万 n 脉冲塔转向方式增加 转弯速度万 n 
        Tower5Effect1=14,
        Tower5Effect2=15,
        Tower5Effect3=16,
        
        // 7  13  19  烈焰塔轨道数量+n  冰霜塔释放弹体 n  脉冲塔伤害触发闪电附带伤害范围 n
        Tower6Effect1=17,
        Tower6Effect2=18,
        /// <summary>
        /// FIRST and NORMAL below reuse 1 and 2. A cast from int cannot tell them from Tower and
        /// Tower1Effect1, and ToString may return either name.
        /// </summary>
        Tower6Effect3=19,
        
        /// <summary>
        /// 2 全体炮塔伤害提升 万 n  触发时机:攻击 
        /// </summary>
        TowerDamageIncrease =20,

        /// <summary>
        /// 2 全体炮塔等级 +n   触发时机:攻击
        /// </summary>
        TowerLevelUp =21,

        /// <summary>
        /// 2 全体炮塔生命值提升万 触发时机:攻击  
        /// </summary>
        TowerHpIncrease =22,

        /// <summary>
        /// 2 全体炮塔暴击概率增加万  触发时机:攻击
        /// </summary>
        TowerCritRate =23,

        /// <summary>
        /// 2 全体炮塔暴击伤害增加万 万 触发时机:攻击  
        /// </summary>
        TowerCritDamage =24,
        
        /// <summary>
        /// 2 遭受敌人攻击时，减少Xd 伤害     触发时机：受击
        /// </summary>
        TowerHitDecrease =25,
        
        /// <summary>
        /// 3 立即恢复基地血量 n    触发时机:挑战选项 n为选择的候选词条
        /// </summary>
        CoreHpRecover =26,

        /// <summary>
        /// 词条库 首次挑选（建造塔）
        /// </summary>
        FIRST = 1,

        /// <summary>
        /// 词条库 普通
        /// </summary>
        NORMAL = 2
    }

    /// <summary>
    /// 无尽存档复活状态
    /// </summary>
    public enum ENDLESS_DATA_REVIVE_STATE
    {
        /// <summary>
        /// 可复活（读档后弹出词条选择）
        /// </summary>
        ReviveAvailable = 1
    }
}
