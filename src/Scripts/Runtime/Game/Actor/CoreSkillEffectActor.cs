/*
 * Base for core skill effects that offset their position once loaded and dispose themselves when a
 * one-shot timer ends. Inited calls InitPosition and then starts a timer for the subclass lifetime
 * divided by the speed scale. When the timer expires, the actor is disposed and the callback given
 * to SetActorUnload runs. OnUnload removes a timer that is still pending, so an early unload does
 * not leave it to fire later.
 */
using System;
using UniFramework.Utility;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心技能特效
    /// </summary>
    public class CoreSkillEffectActor : BaseActor
    {
        private Action _onActorUnload;
        private UniTimer _unloadTimer;
        /// <summary>
        /// Playback speed divisor for the lifetime; for example, 2 turns a 1-second lifetime into
        /// 0.5 seconds.
        /// </summary>
        private float _speedScale = 1f;

        protected virtual float GetLifeTime()
        {
            return 1;
        }

        /// <summary>
        /// 获取播放速度修正后的实际生命周期
        /// </summary>
        private float GetActualLifeTime()
        {
            return GetLifeTime() / _speedScale;
        }

        protected virtual Vector3 PositionOffset()
        {
            return new Vector3(0, 0.179f, 0);
        }

        protected virtual void InitPosition()
        {
            Position = PositionOffset();
        }

        protected override void Inited()
        {
            base.Inited();
            InitPosition();
            // 使用修正后的生命周期
            _unloadTimer = GameBase.Locator.TimerManager.CreateOnceTimer(GetActualLifeTime(), () =>
            {
                // Cleared first so that OnUnload, if it is reached through Dispose, skips removing
                // the timer that is already firing.
                _unloadTimer = null;
                Dispose();
                _onActorUnload?.Invoke();
            });
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            if (_unloadTimer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_unloadTimer);
                _unloadTimer = null;
            }
        }

        /// <summary>
        /// 设置消失回调事件
        /// </summary>
        public void SetActorUnload(Action onActorUnload)
        {
            _onActorUnload = onActorUnload;
        }
    }
}
