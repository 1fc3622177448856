/*
 * Loads the attack-speed slow effect prefab and puts it on the Battle layer. If the prefab root
 * has a SpriteRenderer, it draws on the BattleEntity sorting layer with the monster foot effect
 * order.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 攻速减速效果
    /// </summary>
    public class SlowEffectActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;

        protected override void Init()
        {
            PrefabPath = "HitEffect4";
        }

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEntity";
                // Uses the entity layer with a fixed order instead of the BattleEffect layer the
                // other effects use.
                _spriteRenderer.sortingOrder = (int)SORTING_SORT.MonsterFootEffect;
            }
        }
    }
}
