namespace GameScripts.Enum
{
    //装备词条类型
    //Equip_Eentry_Type 表中定义
    public enum EQUIP_ENTRY_TYPE
    {
        /// <summary>
        /// 提高炮塔伤害
        /// </summary>
        AttackPercent=1,
        
        /// <summary>
        /// 提高炮塔攻速
        /// </summary>
        AttackSpeedPercent=2,
        
        /// <summary>
        /// 风暴塔额外伤害
        /// </summary>
        ExtraDamage1=3,
        
        /// <summary>
        /// 闪电塔额外伤害
        /// </summary>
        ExtraDamage2=4,
        
        /// <summary>
        /// 神圣塔额外伤害
        /// </summary>
        ExtraDamage3=5,
        
        /// <summary>
        /// 击杀怪物
        /// </summary>
        KillMonster=6,
        
        /// <summary>
        /// 风暴塔额外攻击
        /// </summary>
        ExtraAttack1=7,
        
        /// <summary>
        /// 闪电塔额外攻击
        /// </summary>
        ExtraAttack2=8,
        
        /// <summary>
        /// 神圣塔额外攻击
        /// </summary>
        ExtraAttack3=9,
        
        /// <summary>
        /// 眩晕
        /// </summary>
        Stun=10,
        
        /// <summary>
        /// 伤害开放
        /// </summary>
        DamageAdjust=11,
        
        /// <summary>
        /// 获取金币
        /// </summary>
        GainCoin =12,
        
        /// <summary>
        /// 获取钻石
        /// </summary>
        GainDiamond=13,
        
        /// <summary>
        /// 额外伤害
        /// </summary>
        ExtraDamage4=14,
        
        /// <summary>
        /// 回弹
        /// </summary>
        Rebound=15,
        
        /// <summary>
        /// 弹道形状
        /// </summary>
        Trajectory=16,
        
        /// <summary>
        /// 爆炸范围
        /// </summary>
        ExplosionRange=17,
        
        /// <summary>
        /// 伤害范围
        /// </summary>
        ExplosionDamage=18,
        
        /// <summary>
        /// 范围缓速范围
        /// </summary>
        SlowRange=19,
        
        /// <summary>
        /// 减速百分比
        /// </summary>
        SlowRate=20,
        
        /// <summary>
        /// 击退距离
        /// </summary>
        KnockBack=21,
        
        /// <summary>
        /// 攻击范围
        /// </summary>
        Range=22,
        
        /// <summary>
        /// 激光时间
        /// </summary>
        LaserDuration=23,
        
        /// <summary>
        /// 激光伤害
        /// </summary>
        ExtraDamage5=24,
        
        /// <summary>
        /// 连击次数
        /// </summary>
        LinkCount=25,
        
        /// <summary>
        /// 额外真实伤害
        /// </summary>
        ExtraDamage6=26
    }
    
    //装备类型
    //Equip 表中定义
    public enum EQUIP_TYPE
    {
        /// <summary>
        /// Values match the Equip table, so renumbering breaks config lookups. No member is 0, so
        /// default(EQUIP_TYPE) names no type.
        /// </summary>
        EQUIP_1 =1,
        EQUIP_2 =2,
        EQUIP_3 =3,
        EQUIP_4 =4,
        EQUIP_5 =5,
        EQUIP_6 =6,
        /// <summary>
        /// It follows the six numbered types, so a range from EQUIP_1 to EQUIP_6 excludes it.
        /// </summary>
        SPECIAL =7 // 炮塔专属武器
    }

}
