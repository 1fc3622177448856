/*
 * Loads the speed-up effect prefab, puts it on the Battle layer and lifts it slightly. If the
 * prefab root has a SpriteRenderer, it draws on the BattleEffect sorting layer.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 加速效果
    /// </summary>
    public class FasterEffectActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;

        protected override void Init()
        {
            PrefabPath = "boss_jn_2001_1_0_pre";
        }

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            // Lifts the effect by 0.05 on the y axis.
            Position = new Vector3(0, 0.05f, 0);
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }
        }
    }
}
