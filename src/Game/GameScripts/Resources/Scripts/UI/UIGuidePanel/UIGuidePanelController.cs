/*
 * Controls a guide overlay on the battle UI that shows one of three steps. Inited fetches the view
 * and applies the stored step index, so SetStepIndex can be called before or after the view loads.
 * Each change first resets the panel, then fills in the chosen step. Step 2 also places an arrow
 * over a foundation plot by projecting its world position onto the battle canvas.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts;
using UnityEngine;

namespace UI
{
    public class UIGuidePanelController : UIWidgetController
    {
        private UIGuidePanelView _view;
        /// <summary>
        /// Kept even while the view is not loaded; Inited applies it once loading finishes.
        /// </summary>
        private int _stepIndex;

        public UIGuidePanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIGuidePanelView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIGuidePanelView>();
            InnerSetStepIndex();
        }

        public void SetStepIndex(int index)
        {
            _stepIndex = index;
            InnerSetStepIndex();
        }

        private void InnerSetStepIndex()
        {
            if (!IsLoaded)
            {
                return;
            }
            ClearStep();
            // Any other index, including the default 0, leaves the cleared state: a blank info
            // label and a hidden arrow.
            if (_stepIndex == 1)
            {
                SetStep1();
            }
            else if (_stepIndex == 2)
            {
                SetStep2();
            }
            else if (_stepIndex == 3)
            {
                SetStep3();
            }
        }

        private void ClearStep()
        {
            _view.InfoLabel.text = " ";
            _view.ArrowRoot.gameObject.SetActive(false);
        }

        private void SetStep1()
        {
            _view.InfoLabel.SetText("选择一个空地建造地基");
        }

        private void SetStep2()
        {
            _view.ArrowRoot.gameObject.SetActive(true);
            _view.TipsLabel.SetText("可建造防御塔");
            var pos = Locator.GameManager.BattleField.GetAnyOneFoundationPlotPosition();
            Vector3 anchoredPosition = GameUtils.WorldToScreenPoint(Locator.UIManager.BattleUICanvasRect, pos);
            // Lifts the arrow 40 units above the projected point, e.g. a plot at (300, 200) puts
            // the arrow at (300, 240).
            _view.ArrowRoot.anchoredPosition = anchoredPosition + new Vector3(0, 40,0);
        }

        private void SetStep3()
        {
            _view.InfoLabel.SetText("开始战斗吧");
        }

        protected override void AddListeners()
        {
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
        }
    }
}
