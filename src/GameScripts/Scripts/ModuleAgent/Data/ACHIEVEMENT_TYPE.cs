namespace GameScripts.Enum
{
    //成就类型
    //Achievement_Type 表中定义
    public enum ACHIEVEMENT_TYPE
    {
        /// <summary>
        /// 杀怪数量
        /// </summary>
        KillMonster = 1,

        /// <summary>
        /// 基地被击破
        /// </summary>
        CoreDestroyed = 2,

        /// <summary>
        /// 炮塔被击破
        /// </summary>
        TowerDestroyed = 3,

        /// <summary>
        /// 通过关卡数量
        /// </summary>
        StagePass = 4,

        /// <summary>
        /// 三星通关关卡数量
        /// </summary>
        ThreeStarPass = 5,

        /// <summary>
        /// 装备总等级
        /// </summary>
        EquipTotalLevel = 6,

        /// <summary>
        /// 累计登录天数
        /// </summary>
        LoginTotalDay = 7,

        /// <summary>
        /// 无尽模式波次
        /// </summary>
        EndlessPass = 8,

        /// <summary>
        /// 观看广告次数
        /// </summary>
        WatchAd = 9,
        
        /// <summary>
        /// 消耗钻石数量
        /// </summary>
        DiamondConsume = 10,
        
        /// <summary>
        /// 刷新商店道具次数
        /// </summary>
        ShopRefresh = 11
        
    }

    //成就增益类型
    //Achievement_Effect_Type 表中定义
    public enum ACHIEVEMENT_EFFECT_TYPE
    {
        /// <summary>
        /// 增加伤害
        /// </summary>
        ExtraDamage=1,
        
        /// <summary>
        /// 增加防御
        /// </summary>
        CoreDefence=2,
        
        
        /// <summary>
        /// 增加炮塔防御
        /// </summary>
        TowerDefence=3
    }

    //成就状态
    public enum ACHIEVEMENT_STATE
    {
        /// <summary>
        /// 已达成
        /// </summary>
        COMPLETE = 1
    }

    //图鉴状态
    public enum GALLERY_STATE
    {
        /// <summary>
        /// 已解锁
        /// </summary>
        UNLOCK = 1
    }
}
