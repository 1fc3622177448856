/*
 * Shows the tower range prefab, sorted on the BattleEntity layer with the TowerRange order, and
 * has no other behaviour.
 */
using GameScripts.Enum;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 范围
    /// </summary>
    public class TowerRangeActor : BaseActor
    {
        protected override void Init()
        {
            PrefabPath = "TowerRange";
        }

        protected override void Inited()
        {
            SortLayer = "BattleEntity";
            SortOrder = (int)SORTING_SORT.TowerRange;
        }
    }
}
