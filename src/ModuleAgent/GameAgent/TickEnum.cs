namespace GameScripts.Enum
{
    /// <summary>
    /// Tick 类型
    /// </summary>
    public enum TickEnum
    {
        /// <summary>
        /// 体力恢复
        /// </summary>
        EnergyRecover = 1,
    }
}
