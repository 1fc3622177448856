/*
 * Three bullet kinds numbered from 1, so zero matches none.
 */
namespace GameScripts.Enum
{
    public enum BULLET_TYPE
    {
        BULLET1 = 1,
        BULLET2 = 2,
        BULLET3 = 3,
    }
}
