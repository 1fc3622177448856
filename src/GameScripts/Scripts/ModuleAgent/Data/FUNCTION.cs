namespace GameScripts.Enum
{
    /// <summary>
    /// Members sit in two numbered blocks, 1000 to 1008 and 2000 to 2001. Casting any other integer
    /// gives an unnamed value.
    /// </summary>
    public enum FUNCTION
    {
        /// <summary>
        /// 科技
        /// </summary>
        Tech = 1000,

        /// <summary>
        /// 每日任务
        /// </summary>
        DailyTask = 1001,

        /// <summary>
        /// 每日签到
        /// </summary>
        DailyLogin = 1002,

        /// <summary>
        /// 相册
        /// </summary>
        Gallery = 1003,

        /// <summary>
        /// 寻宝
        /// </summary>
        Treasure = 1004,

        /// <summary>
        /// 成就
        /// </summary>
        Achievement=1005,

        /// <summary>
        /// 商店
        /// </summary>
        Shop = 1006,
        
        /// <summary>
        /// 无尽模式
        /// </summary>
        Endless = 1007,
        
        /// <summary>
        /// 广告
        /// </summary>
        AdWatch=1008,
        
        /// <summary>
        /// 扫荡
        /// </summary>
        Sweep = 2000,

        /// <summary>
        /// 战斗倍速
        /// </summary>
        BattleSpeed=2001,
 
    }
}
