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
            ActorObject.layer = 6;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }
        }
    }
}
