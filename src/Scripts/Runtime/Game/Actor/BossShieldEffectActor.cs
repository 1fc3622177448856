/*
 * Boss shield effect actor with a fixed prefab. Once loaded, it moves the root object to the
 * Battle layer and puts the root's SpriteRenderer, if there is one, on the BattleEffect sorting
 * layer.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BossShieldEffectActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;

        protected override void Init()
        {
            PrefabPath = "boss_jn_9001_0_pre";
        }

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }
        }
    }
}
