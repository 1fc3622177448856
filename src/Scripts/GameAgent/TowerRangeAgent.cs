/*
 * Shows a tower's attack range on the map using a TowerRangeActor.
 */
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class TowerRangeAgent : BaseAgent
    {
        protected override BaseActor GetActor()
        {
            return new TowerRangeActor();
        }
    }
}
