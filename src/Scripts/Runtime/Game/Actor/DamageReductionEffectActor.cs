/*
 * Loads the damage reduction effect prefab and puts it on the Battle layer. When the prefab root
 * has a SpriteRenderer, it is drawn on the BattleEffect sorting layer.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 减伤效果
    /// </summary>
    public class DamageReductionEffectActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;

        protected override void Init()
        {
            PrefabPath = "boss_jn_8001_0_pre";
        }

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            // The sorting layer is set only if the prefab root carries a SpriteRenderer.
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }
        }
    }
}
