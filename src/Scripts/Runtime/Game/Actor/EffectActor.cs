/*
 * Plays an animated effect from the prefab given to the constructor and disposes it when the
 * current animator state's length has passed, then calls an optional completion callback. The
 * lifetime is read from the Animator, so the prefab root must carry an Animator.
 */
using GameScripts.Enum;
using UniFramework.Utility;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 特效
    /// </summary>
    public class EffectActor : BaseActor
    {
        public EffectActor(string prefabName) : base(prefabName)
        {
        }

        private SpriteRenderer _spriteRenderer;
        private Animator _animator;
        private float _durationTime;
        private UniTimer _timer;
        private UnityAction _onComplete;

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            _animator = ActorObject.GetComponent<Animator>();
            // Length of the state playing on layer 0 when Inited runs; this becomes the timer
            // duration.
            _durationTime = _animator.GetCurrentAnimatorStateInfo(0).length;
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }

            _timer = GameBase.Locator.TimerManager.CreateDurationTimer(_durationTime, -1, () =>
            {
                Dispose();
                // Dispose runs before the callback, so the callback sees the effect already gone.
                _onComplete?.Invoke();
            });
        }

        public void SetOnComplete(UnityAction onComplete)
        {
            // Can be set before or after loading; only the latest callback is called.
            _onComplete = onComplete;
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            if (_timer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_timer);
                _timer = null;
            }
        }
    }
}
