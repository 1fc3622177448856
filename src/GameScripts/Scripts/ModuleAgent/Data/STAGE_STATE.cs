namespace GameScripts.Enum
{
    /// <summary>
    /// Finished is implicitly 1, and TwoStar and ThreeStar are 3 and 4, so stars equal value minus
    /// 1.
    /// </summary>
    public enum STAGE_STATE
    {
        /// <summary>
        /// 未完成
        /// </summary>
        Unfinished = 0,

        /// <summary>
        /// 已完成
        /// </summary>
        Finished,

        /// <summary>
        /// 一星
        /// </summary>
        OneStar = 2,

        /// <summary>
        /// 二星
        /// </summary>
        TwoStar,

        /// <summary>
        /// 三星
        /// </summary>
        ThreeStar,
    }

}
