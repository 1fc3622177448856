/*
 * Actor for the battlefield prefab. Init fixes the prefab path, and once the prefab has loaded,
 * Inited looks up the enemy, effect and tower root children. The three root properties stay null
 * until then, or if a child is absent.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BattleFieldActor : BaseActor
    {
         private Transform _enemyRoot;
         public Transform EnemyRoot => _enemyRoot;
         private Transform _effectRoot;
         public Transform EffectRoot => _effectRoot;
         private Transform _towerRoot;
         public Transform TowerRoot => _towerRoot;

         protected override void Init()
         {
            PrefabPath = "BattleField";
         }

         protected override void Inited()
         {
             _enemyRoot = ActorObject.transform.Find("EnemyRoot");
             _effectRoot = ActorObject.transform.Find("EffectRoot");
             _towerRoot = ActorObject.transform.Find("TowerRoot");
         }
    }
}
