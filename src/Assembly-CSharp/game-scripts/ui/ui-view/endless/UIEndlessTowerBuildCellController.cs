/*
 * A clickable cell that builds one tower on one plot of the endless battlefield. Inited reads the
 * plot index and the tower id from the argument list, in that order. It then wires the click and
 * sets the icon from the tower id. A click passes both values to the battlefield's BuildTower.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EndlessGameAgent;
using static GameScripts.EventDefines.EndlessEventDefine;
using GameScripts.GameAgent;
using GameScripts.UI.UIBattle;
using UI;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerBuildCellController : UIWidgetController
    {
        private UIEndlessTowerBuildCellView _view;
        private int _plotIndex;
        private int _towerId;

        public UIEndlessTowerBuildCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessTowerBuildCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIEndlessTowerBuildCellView>();
            // The arguments must be boxed ints in the order plot index, then tower id; any other
            // type makes the unboxing cast throw InvalidCastException.
            _plotIndex = (int)_arguments[0];
            _towerId = (int)_arguments[1];
            _view.Button.SetClick(OnClick);
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            // Tower id 12 gives the sprite name T12.
            _view.Icon.SpriteName = "T" + _towerId.ToString();
        }

        /// <summary>
        /// Does nothing when the current battlefield is not an EndlessFieldAgent, because the
        /// as-cast then yields null.
        /// </summary>
        private void OnClick()
        {
           (Locator.GameManager.BattleField as EndlessFieldAgent)?.BuildTower(_plotIndex, _towerId);
        }
    }
}
