/*
 * Holds only values 2 and 3, matching BULLET2 and BULLET3 in BULLET_TYPE.
 */
namespace GameScripts.Enum
{
    /// <summary>
    /// 子弹动效
    /// </summary>
    public enum EFFECT_AGENT_TYPE
    {
        BULLET2 = 2,
        BULLET3 = 3
    }

}
