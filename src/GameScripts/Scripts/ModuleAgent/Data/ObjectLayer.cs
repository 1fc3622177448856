namespace GameScripts.Enum
{
    /// <summary>
    /// 层级
    /// </summary>
    public enum OBJECT_LAYER
    {
        /// <summary>
        /// 层
        /// </summary>
        Default = 0,

        TransparentFX = 1,

        IgnoreRaycast = 2,

        Water = 4,

        UI = 5,

        Battle = 6,
    }
}
