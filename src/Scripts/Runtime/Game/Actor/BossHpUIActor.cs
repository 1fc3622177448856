/*
 * Boss health bar that adds a shield bar to the base progress bar. The shield value is cached so
 * it can be set before the prefab loads. Inited then finds the UIProgress on the ShieldBg child
 * and applies the cached value to it.
 */
using UI;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BossHpUIActor : ProgressBar
    {
        private float _shieldProgressValue;
        private UIProgress _shieldProgress;

        protected override void SetPrefabPath()
        {
            PrefabPath = "BossHpUIActor";
        }

        protected override void Inited()
        {
            base.Inited();
            Transform shieldTr = ActorObject.transform.Find("ShieldBg");
            _shieldProgress = shieldTr.GetComponent<UIProgress>();
            InnerSetShieldProgress();
        }

        public void SetShowProgress(float shieldProgress, float hpProgress)
        {
            SetProgress(hpProgress);
            SetShieldProgress(shieldProgress);
        }

        public void SetShieldProgress(float progress)
        {
            _shieldProgressValue = progress;
            InnerSetShieldProgress();
        }

        private void InnerSetShieldProgress()
        {
            // A negative value is stored but not shown, so the bar keeps its previous value.
            if (_shieldProgressValue < 0)
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }
            _shieldProgress.SetValue(_shieldProgressValue);
        }
    }
}
