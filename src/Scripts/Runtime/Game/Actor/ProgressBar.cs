/*
 * Base for progress bars parented to the battle UI root, with each subclass supplying the prefab
 * path. SetProgress stores the value and passes it to the UIProgress component once the bar is
 * loaded. Inited then replays the stored value, so values set before the load are still applied.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 进度条
    /// </summary>
    public class ProgressBar : BaseActor
    {
        /// <summary>
        /// -1 means no value has been set yet; InnerSetProgress skips negative values, so the bar
        /// loads without an initial value.
        /// </summary>
        private float _progressValue = -1;

        private global::UI.UIProgress _progress;

        protected virtual void SetPrefabPath()
        {
            Debug.LogError("Pls override this method");
        }

        protected override void Init()
        {
            Parent = GameBase.Locator.UIManager.BattleUIRoot;
            SetPrefabPath();
        }

        protected override void Inited()
        {
            _progress = ActorObject.GetComponent<global::UI.UIProgress>();
            InnerSetProgress();
        }

        /// <summary>
        /// 设置进度值
        /// </summary>
        public void SetProgress(float progress)
        {
            _progressValue = progress;
            InnerSetProgress();
        }

        private void InnerSetProgress()
        {
            if (_progressValue < 0)
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }

            _progress.SetValue(_progressValue);
        }
    }
}
