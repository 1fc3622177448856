/*
 * Shows the core build effect at a fixed spot and removes it after a fixed lifetime, then calls an
 * optional callback once it has disposed itself. Unloading early cancels the pending timer, so the
 * callback only fires when the lifetime runs out.
 */
using System;
using UniFramework.Utility;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心建设特效
    /// </summary>
    public class CoreBuildEffectActor : BaseActor
    {
        private Action _onActorUnload;
        private UniTimer _unloadTimer;

        private float GetLifeTime()
        {
            // 能量核心之创世
            return 1.0253847f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreBuildPre";
        }

        protected override void Inited()
        {
            base.Inited();
            Position = new Vector3(0, 0.376f, 0);
            _unloadTimer = GameBase.Locator.TimerManager.CreateOnceTimer(GetLifeTime(), () =>
            {
                // Cleared before Dispose so that OnUnload, if it runs during Dispose, does not try
                // to remove the timer that is now firing.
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

        public void SetActorUnload(Action onActorUnload)
        {
            // Only one callback is kept, and a later call replaces it. It must be set before the
            // timer fires to be called.
            _onActorUnload = onActorUnload;
        }
    }
}
