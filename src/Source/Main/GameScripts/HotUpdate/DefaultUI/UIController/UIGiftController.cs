/*
 * Runs the gift-code window. Init names the prefab to load, and Inited then binds the loaded view,
 * sets its fixed text, wires the mask and close buttons to close the window, and wires confirm to
 * send the typed code to the data manager.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EventDefines;
using UnityEngine;
using UnityEngine.Events;

namespace UI.UISetting
{
    public class UIGiftController : UILayerController
    {
        private UIGiftView _view;
        protected UIGiftController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIGiftView";
        }

        public static UIGiftController CreateWindow(List<object> arguments)
        {
            return new UIGiftController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIGiftView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.ConfirmBtn.SetClick(OnConfirmClick);
        }

        private void OnConfirmClick()
        {
            var codeText = _view.InputField.text;
            // Null or empty text returns early, so no operation is sent for a blank field.
            if (string.IsNullOrEmpty(codeText)) return;
            Locator.DataManager.UseGiftCodeOperation(codeText);
        }
    }
}
