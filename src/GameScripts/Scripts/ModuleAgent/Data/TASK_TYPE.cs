namespace GameScripts.Enum
{
    /// <summary>
    /// Members carry explicit values 1 to 13 with no gaps. Reordering the lines keeps each number,
    /// but renumbering changes what a stored integer means.
    /// </summary>
    public enum TASK_TYPE
    {
        /// <summary>
        /// 登录游戏  
        /// </summary>
        LoginGame = 1,
        
        /// <summary>
        /// 购买体力   
        /// </summary>
        EnergyPurchase = 2,
        
        /// <summary>
        /// 装备强化   
        /// </summary>
        EquipEnhance = 3,
        
        /// <summary>
        /// 击杀怪物   
        /// </summary>
        KillMonster = 4,
        
        /// <summary>
        /// 通过关卡   
        /// </summary>
        GamePass = 5,
        
        /// <summary>
        /// 装备合成  
        /// </summary>
        EquipCompose = 6,
        
        /// <summary>
        /// 通过指定关卡  
        /// </summary>
        GamePassStage = 7,
        
        /// <summary>
        /// 消耗体力  
        /// </summary>
        EnergyConsume = 8,
        
        /// <summary>
        /// 观看广告  
        /// </summary>
        WatchAd = 9,
        
        /// <summary>
        /// 科技升级  
        /// </summary>
        TechUpgrade = 10,
        
        /// <summary>
        /// 获取钻石  
        /// </summary>
        DiamondGain = 11,
        
        /// <summary>
        /// 无尽模式  
        /// </summary>
        EndlessGame = 12,
        
        /// <summary>
        /// 装备精炼  
        /// </summary>
        EquipRefine = 13
    }
}
