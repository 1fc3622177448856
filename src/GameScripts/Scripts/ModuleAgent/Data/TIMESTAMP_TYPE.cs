using System;

namespace GameScripts.Enum
{
    // 时间戳类型
    public enum TIMESTAMP_TYPE
    {
        /// <summary>
        /// 体力恢复
        /// </summary>
        EnergyRecover = 0,
        
        /// <summary>
        /// 体力购买
        /// </summary>
        EnergyBuyTime = 1,
        
        /// <summary>
        /// 每日任务刷新时间
        /// </summary>
        DailyTaskRefresh =2,
        
        /// <summary>
        /// 每日签到
        /// </summary>
        DailyLogin =3,
        
        /// <summary>
        /// 商店刷新
        /// </summary>
        ShopRefresh= 4,
        
        /// <summary>
        /// 登录
        /// </summary>
        Login = 5,
        
        /// <summary>
        /// 寻宝
        /// </summary>
        TreasureHuntCount =6,
        
        /// <summary>
        /// 无尽模式挑战
        /// </summary>
        EndlessBattleCount =7,
        
        /// <summary>
        /// 每日刷新
        /// </summary>
        DailyRefresh =8,
      
        /// <summary>
        /// 广告观看
        /// </summary>
        AdvWatch =9,
        
        /// <summary>
        /// 三倍速
        /// </summary>
        TripleSpeed =10,
    }
}
