/*
 * Sorting values for battle objects, from tower range at 2 up to bullets at 6.
 */
namespace GameScripts.Enum
{
    /// <summary>
    /// 渲染排序
    /// </summary>
    public enum SORTING_SORT
    {
        TowerRange = 2,
        Tower = 3,
        MonsterFootEffect = 4,
        Monster = 5,
        Bullet = 6,
    }
}
