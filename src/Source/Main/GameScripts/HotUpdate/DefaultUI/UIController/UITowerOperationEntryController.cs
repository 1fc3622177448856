/*
 * Shows one skill row of the tower panel. SetParams may be called before the prefab loads: it
 * stores the unlock flag and text, and UpdateView skips drawing until IsLoaded, so Inited redraws
 * from the stored values once the view exists.
 */
using System.Collections.Generic;
using GameScripts.GameAgent;
using TMPro;
using UnityEngine;

namespace UI
{
    public class UITowerOperationEntryController : UIWidgetController
    {
        private UITowerOperationEntryView _view;
        private bool _isValid;
        private string _strVal;
        public UITowerOperationEntryController(List<object> arguments) : base(arguments)
        {

        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerOperationEntry";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerOperationEntryView>();
            UpdateView();
        }

        public void SetParams(bool isValid, string strVal)
        {
            _isValid = isValid;
            _strVal = strVal;
            UpdateView();
        }

        private void UpdateView()
        {
            // Calls made before loading stop here while _view is still unset.
            if (!IsLoaded) return;
            _view.SetIsValid(_isValid);
            _view.SetLabel(_strVal);
        }
    }
}
