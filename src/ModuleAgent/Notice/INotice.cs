namespace GameBase.Notice
{
    /// <summary>
    /// 不重复提示接口
    /// </summary>
    public interface INotice
    {
        /// <summary>
        /// 获取不重复提示内容
        /// </summary>
        string GetNoticeContent();
    }
}
