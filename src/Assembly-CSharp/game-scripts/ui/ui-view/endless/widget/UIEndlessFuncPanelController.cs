/*
 * Quit-panel widget that loads its prefab, initializes the view and binds the quit button.
 * Pressing quit pauses game time and opens a confirm window. Confirming sets the endless revive
 * state and ends the battle; cancelling restores the battle time scale.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EndlessGameAgent;
using static GameScripts.EventDefines.EndlessEventDefine;
using UI;
using UniFramework.Utility;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessFuncPanelController : UIWidgetController
    {
        private UIEndlessFuncPanelView _view;

        public UIEndlessFuncPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessFuncPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIEndlessFuncPanelView>();
            _view.InitView();
            _view.QuitBtn.SetClick(OnQuitClick);
        }

        private void OnQuitClick()
        {
            // Time is stopped before the dialog opens, so the battle does not advance while it is
            // shown; only the cancel callback restores the time scale.
            Locator.GameManager.StopTimeScale();
            // The confirm window gets positional arguments: the prompt text, then the confirm
            // action, then the cancel action.
            Locator.UIManager.OpenWindow(WINDOWSIGN.CONFIRM, new List<object>
            {
                "是否退出无尽模式？", new System.Action(() =>
                {
                    Locator.DataManager.SetEndlessGameRevive();
                    Locator.BattleManager.EndBattle(true, false);
                }),
                new System.Action(() => { Locator.GameManager.SetBattleTimeScale(); }),
            });
        }
    }
}
