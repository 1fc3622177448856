/*
 * Shows a tower build progress bar under the battle UI root and forwards a progress value to its
 * UIProgress component. The value is stored and pushed once it is set and the prefab is loaded, so
 * a value set before loading appears when Inited runs.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 防御塔进度条UI
    /// </summary>
    public class TowerProgressUIActor : BaseActor
    {
        /// <summary>
        /// -1 marks that no progress has been set, and InnerSetProgress skips negative values.
        /// </summary>
        private float _progressValue = -1;
        private float _minValue;

        private global::UI.UIProgress _progress;
        protected override void Init()
        {
            Parent = GameBase.Locator.UIManager.BattleUIRoot;
            PrefabPath = "BuildTowerProgress";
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
            ClampValue();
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

        private void ClampValue()
        {
            // Maps 0..1 onto _minValue..1; e.g. with _minValue 0.2, a progress of 0.5 becomes 0.8
            // * 0.5 + 0.2 = 0.6.
            _progressValue = (1f - _minValue) * _progressValue + _minValue;
        }
    }
}
