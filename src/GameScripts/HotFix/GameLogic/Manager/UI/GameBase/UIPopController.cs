/*
 * Generic pop-up window controller. Instances come only from CreateWindow, because the constructor
 * is protected. Init picks the "UIPopView" prefab after base setup. Inited gets the UIPopView,
 * runs its InitView and makes both the mask and close buttons call CloseSelf.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UI
{
    public class UIPopController:UILayerController
    {
        private UIPopView _view;
        protected UIPopController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIPopView";
        }
        
        public static UIPopController CreateWindow(List<object> arguments)
        {
            return new UIPopController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIPopView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
        }

        /// <summary>
        /// _view is assigned in Inited, so calling this earlier throws.
        /// </summary>
        protected void SetTitle(string value)
        {
            _view.TitleLabel.text = value;
        }
    }
}
