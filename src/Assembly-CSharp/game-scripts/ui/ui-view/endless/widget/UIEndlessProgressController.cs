/*
 * Stage-progress widget that refreshes its view once on load and then every 0.1 seconds through a
 * repeating timer. On unload the timer is removed and cleared, so no further ticks call into the
 * view.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EndlessGameAgent;
using UI;
using UniFramework.Utility;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessProgressController : UIWidgetController
    {
        private UIEndlessProgressView _view;
        private UniTimer _timer;

        public UIEndlessProgressController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessStageProgress";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIEndlessProgressView>();
            // Refreshes right away so the bar is correct before the first timer tick.
            UpdateProgress();
            _timer = Locator.TimerManager.CreateRepeatTimer(0, 0.1f, UpdateProgress);
        }

        private void UpdateProgress()
        {
            _view.UpdateView();
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // The null check turns timer cleanup into a no-op when Inited never ran or when unload
            // runs a second time.
            if (_timer != null)
            {
                Locator.TimerManager.RemoveTimer(_timer);
                _timer = null;
            }
        }
    }
}
