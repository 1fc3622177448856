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
}
