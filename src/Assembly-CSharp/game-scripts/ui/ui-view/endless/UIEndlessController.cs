/*
 * Runs the endless-mode screen: on open it closes the main window, enters endless mode and shows
 * today's remaining runs and the ad count, and it resumes a battle at once when endless data was
 * saved. Before a stage, the start, back and ad buttons are shown; during a stage they are hidden
 * and four child widgets fill their roots. Stage start and end events switch between the two
 * layouts. Core HP danger and recover events add or remove the low HP mask. Back reverses the
 * opening steps by exiting endless mode and reopening the main window before closing this one.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.EndlessGameAgent;
using static GameScripts.EventDefines.EndlessEventDefine;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.GameFunc;
using GameScripts.UI.UIMain;
using UI;
using UniFramework.Event;
using UniFramework.Utility;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessController : UILayerController
    {
        private UIEndlessView _view;
        private UIEndlessProgressController _stageProgress;
        private UIBattleFuncPanelController _battleFuncPanel;
        private UIBattleCountDownPanelController _battleCountDownPanel;
        private UIEndlessFuncPanelController _endlessFuncPanel;
        private UILowHpMaskController _lowHpMask;
        /// <summary>
        /// Ad config id used both to play the ad and to read its total count and the watched count
        /// shown on the label.
        /// </summary>
        private const int ADV_ID = 8;

        public UIEndlessController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIEndlessView>();
            // InitView runs before any of the view's buttons or labels are used below.
            _view.InitView();
            ShowBtnRoot();

            _view.StartBtn.SetClick(OnStartClick);
            _view.BackBtn.SetClick(OnBackClick);
            _view.AdWatchBtn.SetClick(OnAdvWatchRefreshClick);

            // Main window is closed before endless mode is entered; OnBackClick undoes both in the
            // reverse order.
            Locator.UIManager.CloseWindow(WINDOWSIGN.MAIN);

            Locator.GameManager.EnterEndless();
            UpdateLeftCountLabel();
            UpdateAdvWatchCount();
            // With saved endless data, the battle restarts here and OnStageStart is called
            // directly, so the in-stage layout appears without the start button or a stage start
            // event.
            if (Locator.DataManager.GetIsEndlessDataSave())
            {
                Locator.BattleManager.StartEndlessBattle();
                OnStageStart();
            }

            // Called on every open, passing the Endless function id as an int.
            Locator.DataManager.AddDailyRefreshValueOperation((int)GameScripts.Enum.FUNCTION.Endless);
        }

        private void ShowBtnRoot()
        {
            _view.ButtonRoot.gameObject.SetActive(true);
            _view.AdWatchBtn.gameObject.SetActive(true);
        }

        private void HideBtnRoot()
        {
            _view.ButtonRoot.gameObject.SetActive(false);
            _view.AdWatchBtn.gameObject.SetActive(false);
        }

        private void OnStartClick()
        {
            // The battle starts only when the data operation returns true; on false the buttons
            // stay visible and nothing changes. The stage widgets are not added here but in
            // OnStageStart.
            if (Locator.DataManager.StartEndlessGameOperation())
            {
                Locator.BattleManager.StartEndlessBattle();
                HideBtnRoot();
            }
        }

        private void UpdateLeftCountLabel()
        {
            int leftCount = EndlessFunc.GetTodayLeftEndlessCount();
            // Label shows today's remaining endless count from EndlessFunc; OnStageStart blanks it
            // and OnStageEnd refreshes it.
            _view.GameCountLabel.text = string.Format("今日剩余次数：{0}", leftCount);
        }

        private void OnBackClick()
        {
            Locator.GameManager.ExitEndless();
            Locator.UIManager.OpenWindow(WINDOWSIGN.MAIN);
            CloseSelf();
        }

        private void OnAdvWatchRefreshClick()
        {
            Locator.AdvManager.PlayAdv(ADV_ID);
        }

        private void UpdateAdvWatchCount()
        {
            int count = Locator.ConfigManager.GetAdvEntry(ADV_ID).Count;
            int watchedCount = Locator.DataManager.GetAdvWatchValue(ADV_ID);
            // Shows remaining over total, e.g. a config count of 5 with 2 watched gives "3/5".
            _view.AdWatchCountLabel.text = string.Format("{0}/{1}", count - watchedCount, count);
        }

        public static UIEndlessController CreateWindow(List<object> arguments)
        {
            return new UIEndlessController(arguments);
        }

        protected override void AddListeners()
        {
            // All four events go to one handler that dispatches on the message type.
            _eventGroup.AddListener<EndlessStageEndEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<EndlessStageStartEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<CoreHpDangerousEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<CoreHpRecoverEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is EndlessStageStartEvent)
            {
                OnStageStart();
            }
            else if (message is EndlessStageEndEvent)
            {
                OnStageEnd();
            }
            else if (message is CoreHpDangerousEvent)
            {
                AddHpLowMask();
            }
            else if (message is CoreHpRecoverEvent)
            {
                RemoveHpLowMask();
            }
        }

        private void OnStageStart()
        {
            // Count label is emptied for the stage; the ad count is re-read because it may have
            // changed before the stage began.
            _view.GameCountLabel.text = "";
            UpdateAdvWatchCount();
            HideBtnRoot();
            AddStageProgress();
            AddEndlessFuncPanel();
            AddBattleFuncPanel();
            AddBattleCountDownPanel();
        }

        private void OnStageEnd()
        {
            UpdateLeftCountLabel();
            ShowBtnRoot();
            RemoveStageProgress();
            RemoveEndlessFuncPanel();
            RemoveBattleFuncPanel();
            RemoveBattleCountDownPanel();
            // Mask is removed on stage end so it cannot outlive the battle when no recover event
            // arrived.
            RemoveHpLowMask();
        }

        private void AddStageProgress()
        {
            // Each Add creates a new widget, registers it and then attaches it to its view root.
            // The matching Remove does nothing when the field is null and nulls it afterwards, so
            // OnStageEnd is harmless when no stage was started.
            _stageProgress = new UIEndlessProgressController(null);
            AddWidget(_stageProgress);
            _stageProgress.Root = _view.StageProgressRoot;
        }

        private void RemoveStageProgress()
        {
            if (_stageProgress == null)
            {
                return;
            }

            RemoveWidget(_stageProgress);
            _stageProgress = null;
        }


        private void AddEndlessFuncPanel()
        {
            _endlessFuncPanel = new UIEndlessFuncPanelController(null);
            AddWidget(_endlessFuncPanel);
            _endlessFuncPanel.Root = _view.EndlessFuncRoot;
        }

        private void RemoveEndlessFuncPanel()
        {
            if (_endlessFuncPanel == null)
            {
                return;
            }

            RemoveWidget(_endlessFuncPanel);
            _endlessFuncPanel = null;
        }

        private void AddBattleFuncPanel()
        {
            _battleFuncPanel = new UIBattleFuncPanelController(null);
            AddWidget(_battleFuncPanel);
            _battleFuncPanel.Root = _view.BattleFuncRoot;
        }

        private void RemoveBattleFuncPanel()
        {
            if (_battleFuncPanel == null)
            {
                return;
            }

            RemoveWidget(_battleFuncPanel);
            _battleFuncPanel = null;
        }

        private void AddHpLowMask()
        {
            // Unlike the stage panels, the mask is guarded so repeated danger events do not stack
            // several masks.
            if (_lowHpMask != null)
            {
                return;
            }

            _lowHpMask = new UILowHpMaskController(null);
            AddWidget(_lowHpMask);
            _lowHpMask.Root = _view.MaskRoot;
        }

        private void RemoveHpLowMask()
        {
            if (_lowHpMask == null)
            {
                return;
            }

            RemoveWidget(_lowHpMask);
            _lowHpMask = null;
        }

        private void AddBattleCountDownPanel()
        {
            _battleCountDownPanel = new UIBattleCountDownPanelController(null);
            AddWidget(_battleCountDownPanel);
            _battleCountDownPanel.Root = _view.CountDownRoot;
        }

        private void RemoveBattleCountDownPanel()
        {
            if (_battleCountDownPanel == null)
            {
                return;
            }

            RemoveWidget(_battleCountDownPanel);
            _battleCountDownPanel = null;
        }
    }
}
