/*
 * Loads the stage progress widget and refreshes it every 0.1 seconds with a repeating timer until
 * the widget is unloaded.
 */
using System.Collections.Generic;

using UnityEngine;

namespace UI
{
    public class UIStageProgressController : UIWidgetController
    {

        private UIStageProgressView _view;
        private UniFramework.Utility.UniTimer _timer;

        public UIStageProgressController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIStageProgress";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIStageProgressView>();
            // Refreshes once right away so the bar shows current values before the first timer
            // tick.
            UpdateProgress();
            _timer = GameBase.Locator.TimerManager.CreateRepeatTimer(0, 0.1f, UpdateProgress);
        }

        private void UpdateProgress()
        {
            _view.UpdateView();
        }

        protected override void OnUnload()
        {
            base.OnUnload();

            // The null check and reset mean a second unload, or an unload before Inited created
            // the timer, does nothing.
            if (_timer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_timer);
                _timer = null;
            }
        }
    }
}
