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

        /// <summary>
        /// These are Unity layer indices. The built-in layers leave index 3 empty, which is why
        /// Water is 4.
        /// </summary>
        Water = 4,

        UI = 5,

        Battle = 6,
    }

    /// <summary>
    /// 场景物体层（点击检测）
    /// </summary>
    public enum GameLayer
    {
        /// <summary>
        /// 地块
        /// </summary>
        Ground = 7,
    }
}
