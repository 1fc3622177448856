namespace GameScripts.Enum
{
    /// <summary>
    /// 红点一级节点名（RedDotManager 中注册的节点）
    /// </summary>
    public static class RedDotFirstType
    {
        /// <summary>
        /// Must equal the registered node name exactly, case included.
        /// </summary>
        public const string Treasure = "Treasure";
    }
}
