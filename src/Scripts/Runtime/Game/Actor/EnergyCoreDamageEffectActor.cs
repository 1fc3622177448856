/*
 * Shows an energy core damage effect that disposes itself a fixed time after the last ResetTimer
 * call. Calling ResetTimer again, for example on a repeated hit, replaces the pending timer, so
 * the effect stays while hits keep arriving. Unloading removes the timer.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class EnergyCoreDamageEffectActor : BaseActor
    {
        public EnergyCoreDamageEffectActor(string prefabName) : base(prefabName)
        {
        }

        private SpriteRenderer _spriteRenderer;
        private Animator _animator;
        private UniFramework.Utility.UniTimer _timer;

        /// <summary>
        /// Lifetime passed to the timer on each reset; with resets at 0 and 0.6, the effect
        /// disposes at 1.6.
        /// </summary>
        private const float DurationTime = 1;

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }

            ResetTimer();
        }

        public void ResetTimer()
        {
            // Removing first keeps at most one live timer per actor.
            RemoveTimer();
            _timer = GameBase.Locator.TimerManager.CreateDurationTimer(DurationTime, -1, () => { Dispose(); });
        }

        private void RemoveTimer()
        {
            if (_timer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_timer);
                _timer = null;
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            RemoveTimer();
        }
    }
}
