/*
 * Builds the low-health overlay widget from its prefab and, once the view exists, starts a looping
 * fade on its mask image so the overlay keeps pulsing while it is shown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UILowHpMaskController : UIWidgetController
    {
        private UILowHpMaskView _view;

        public UILowHpMaskController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UILowHpMask";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UILowHpMaskView>();
            // Fades alpha to 0.3 over one second, then back again; a loop count of -1 repeats
            // without end.
            _view.MaskImage.DOFade(0.3f, 1f).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
