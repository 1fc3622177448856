namespace GameScripts.Enum
{
    //任务状态
    public enum TASK_STATE
    {
        /// <summary>
        /// 未完成
        /// </summary>
        Unfinished= 0,
        
        /// <summary>
        /// 已完成
        /// </summary>
        Finished= 1,
        
        /// <summary>
        /// 已领取
        /// </summary>
        Received= 2,
        
    }

    //每日任务领奖状态
    public enum DAILY_TASK_STATE
    {
        /// <summary>
        /// 已领取
        /// </summary>
        PICKED = 1
    }
}
