namespace GameScripts.Enum
{
    //广告效果类型
    //Adv_Effect_Type 表中定义
    public enum ADV_EFFECT_TYPE
    {
        /// <summary>
        /// 领取道具
        /// </summary>
        GetItem=1,
        
        /// <summary>
        /// 无尽模式复活
        /// </summary>
        EndlessRevive=2,
        
        /// <summary>
        /// 增加无尽模式挑战次数
        /// </summary>
        EndlessChallengeCount=3,
        
        /// <summary>
        /// 无尽模式刷新三选一
        /// </summary>
        EndlessRefresh=4,
        
        /// <summary>
        /// 刷新商店
        /// </summary>
        ShopRefresh=5,
        
        /// <summary>
        /// 双倍奖励
        /// </summary>
        DoubleReward=6,
        
        /// <summary>
        /// 三倍速
        /// </summary>
        TripleSpeed=7,
    }
}
