/*
 * Defines one tab button of the bag that keeps its name, click action, on/off state and tab until
 * the view has loaded. Each public setter stores its value and calls an Inner method, which
 * returns early while !IsLoaded. Inited then runs every Inner method once, so values set before
 * loading are still applied. Only the Composite tab registers a red dot.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.Enum;
using UI;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UIBag
{
    public class UIBagToggleController : UIWidgetController
    {
        private UILabelButton _view;

        private UnityAction _action;
        private string _name;
        private bool _isOn;

        private UIBagController.BagTab _bagTab;

        /// <summary>
        /// Label colours for the selected and unselected states, applied by InnerSetToggleOn.
        /// </summary>
        private readonly Color _onColor = GameUtils.HexToColor("#96F4EA");
        private readonly Color _offColor = GameUtils.HexToColor("#355574");

        /// <summary>
        /// Exposes the tab so the owner can tell which toggle was clicked.
        /// </summary>
        public UIBagController.BagTab BagTab => _bagTab;

        public UIBagToggleController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBagToggle";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UILabelButton>();

            // Applies anything set before loading, since the setters skipped the view while it was
            // missing.
            InnerSetOnClick();
            InnerSetName();
            InnerSetToggleOn();
            InnerSetRedDot();
        }

        /// <summary>
        /// Setting the tab reruns red dot registration, so a toggle that becomes the Composite tab
        /// after loading still gets its red dot.
        /// </summary>
        public void SetBagTab(UIBagController.BagTab val)
        {
            _bagTab = val;

            InnerSetRedDot();
        }

        public void SetOnClick(UnityAction action)
        {
            _action = action;
            InnerSetOnClick();
        }

        private void InnerSetRedDot()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (_bagTab == UIBagController.BagTab.Composite)
            {
                // The red dot for key EquipComposite is anchored to this button's transform,
                // offset by (48, 25.5).
                RedDotRootDic["EquipComposite"] = (_view.transform, new Vector2(48, 25.5f));
                Locator.RedDotManager.Register("EquipComposite", this);
            }
        }

        private void InnerSetOnClick()
        {
            if (!IsLoaded)
            {
                return;
            }

            // A null action leaves whatever click handler the view already has.
            if (_action == null)
            {
                return;
            }

            _view.SetClick(_action);
        }

        public void SetName(string val)
        {
            _name = val;
            InnerSetName();
        }

        private void InnerSetName()
        {
            if (!IsLoaded)
            {
                return;
            }

            // An empty name keeps the view's current text.
            if (string.IsNullOrEmpty(_name))
            {
                return;
            }

            _view.SetString(_name);
        }

        public void SetToggleOn(bool isOn)
        {
            _isOn = isOn;
            InnerSetToggleOn();
        }

        private void InnerSetToggleOn()
        {
            if (!IsLoaded)
            {
                return;
            }

            // The sprite and the colour both follow _isOn, so SetToggleOn alone switches the whole
            // look.
            _view.SetSprite(_isOn ? "bg_anniu01" : "bg_anniu02");

            _view.SetColor(_isOn ? _onColor : _offColor);
        }
    }
}
