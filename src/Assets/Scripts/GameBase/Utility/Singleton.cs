namespace GameBase
{
    /// <summary>
    /// 单例基类（Locator 只用静态成员）
    /// </summary>
    public class Singleton<T>
    {
    }
}
