namespace GameScripts.Enum
{
    /// <summary>
    /// Starts at 1, so zero is not a buff.
    /// </summary>
    public enum MONSTER_BUFF
    {
        /// <summary>
        /// 减速
        /// </summary>
        SlowingBuff = 1,
        /// <summary>
        /// 燃烧
        /// </summary>
        BurnBuff=2,
        /// <summary>
        /// 加速
        /// </summary>
        FasterBuff=3,
    }
    
    
    /// <summary>
    /// 怪物类型
    /// </summary>
    public enum MONSTER_TYPE
    {
        /// <summary>
        /// Starts at 1, so default(MONSTER_TYPE) matches no member.
        /// </summary>
        NORMAL = 1,
        ELITE = 2,
        BOSS = 3,
    }
    
    /// <summary>
    /// 怪物技能类型
    /// </summary>
    public enum MONSTER_SKILL_TYPE
    {
        HpRecover = 1, // 加血 cd x 冰冻光环秒 血量 cfdwff%
        SpeedUp = 2, // 苟命逃跑 HP在cfdsbft%之下 速度增加前移cfdsbsxs%
        Disturb = 3,//"干扰炮台 cd cfdrwx 
        Summon = 4,  // 召唤 cd cfdzhx cfdpz
        ResistKnock = 5, // 免疫位移 cf 通过前x%免疫位移
        ResistSlow = 6, // 免疫减速 cf 通过前x%免疫减速
        ResistStun = 7, // 免疫眩晕 cf 通过前x%免疫眩晕
        DamageReduction = 8, // 伤害减免 cf 通过前x%开始免疫伤害 cfshjmsj/10 为减免的概率
        Shield = 9, // 护盾 cf 通过前x%后开始免疫护盾
        Missile = 10, // 释放导弹 cf 每过x秒向敌方炮台释放持续伤害
    }
}
