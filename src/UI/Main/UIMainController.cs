/*
 * Main screen layer that owns every child panel of the home and battle screens. Inited builds the
 * resource bar, stage panel and debug panel, destroys the loading window, shows the function
 * panels and background, and records the login achievement. After that, game events drive the
 * layout: deploy enter and exit, stage start and end, core HP danger and recovery, and building
 * events that advance the beginner guide. Each optional panel lives in a field that its Add method
 * fills and its Remove method clears after RemoveWidget, so a null field means the panel is not on
 * screen.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameBase;
using GameScripts;
using GameScripts.EventDefines;
using GameScripts.UI.UICommon;
using GameScripts.UI.UIItem;
using GameScripts.UI.UIMain;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;
using Screen = UnityEngine.Screen;

namespace UI
{
    public class UIMainController : UILayerController
    {
        private UIMainView _view;
        private UIStagePanelController _stagePanel;
        /// <summary>
        /// Every field below is null while its panel is absent; each Remove method returns early on
        /// null.
        /// </summary>
        private UILowHpMaskController _lowHpMask;
        private UIStageProgressController _stageProgress;
        private UIBattleFuncPanelController _battleFuncPanel;
        private UIBattleCountDownPanelController _battleCountDownPanel;
        private UIDeployPanelController _deployPanelController;
        private UIGuidePanelController _guidePanelController;
        private UIFuncTopPanelController _funcTopPanelController;
        private UIFuncBarPanelController _funcBarPanelController;
        /// <summary>
        /// Non-null while the background fade-out is pending; ShowBg kills it so a late completion
        /// cannot hide the background again.
        /// </summary>
        private Tweener _hideBgTweener;
        private Tweener _hideBgMaskTweener;

        /// <summary>
        /// Protected, so instances come from CreateWindow.
        /// </summary>
        protected UIMainController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIMainView";
        }

        public static UIMainController CreateWindow(List<object> arguments)
        {
            return new UIMainController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            
            _view = _viewObj.GetComponent<UIMainView>();
            // InitView must run before any child root from the view is used.
            _view.InitView();

            var resourceBarController = new UIResourceBarController(null);
            AddWidget(resourceBarController);
            // The widget is added first and given its root after, as with every child in this
            // class.
            resourceBarController.Root = _view.ResourceBarRoot;
            
            _stagePanel = new UIStagePanelController(null);
            AddWidget(_stagePanel);
            // The stage panel is created once here and never removed; later code only toggles
            // IsActive.
            _stagePanel.Root = _view.StagePanelRoot;
            // The debug panel is added on every init, with no condition.
            AddDebugPanel();
            
            // Runs after the main view is built, so the loading window goes away once its
            // replacement exists.
            ClearLoadingView();
            ShowFuncPanel();
            ShowBg();
            CheckLoginAchievement();
        }
        
        private void CheckLoginAchievement()
        {
            // When the data manager reports a login to count, the current Unix time is saved as
            // the login timestamp and LoginTotalDay grows by 1.
            if (Locator.DataManager.GetIsAchievementLogin())
            {
                Locator.DataManager.SetTimestampOperation((int)GameScripts.Enum.TIMESTAMP_TYPE.Login, GameUtils.GetUnixTimestamp());
                Locator.DataManager.AddAchievementValueOperation((int)GameScripts.Enum.ACHIEVEMENT_TYPE.LoginTotalDay, 1);
            }
        }

        /// <summary>
        /// Empty override: no open sound plays for this layer.
        /// </summary>
        public override void PlayOpenAudio()
        {
        }
        
        #region Deploy
        
        private void OnEnterDeploy()
        {
            // Entering deployment hides the stage list and starts the one-second background fade;
            // the guide check waits for that fade to end.
            _stagePanel.IsActive =false;
            HideBg();
            AddDeployPanel();
        }

        private void OnEnterStageSelect()
        {
            _stagePanel.IsActive = true;
            ShowBg();
            // Returning to stage select shows the background at once and drops the deploy and
            // guide panels.
            RemoveDeployPanel();
            RemoveGuidePanel();
        }
        
        #endregion
        #region Stage
        
        private void OnStageStart()
        {
            // Battle start swaps the home panels for the countdown, progress and battle function
            // panels.
            _stagePanel.IsActive = false;
           
            // These Add methods do not check for an existing widget, so they depend on start and
            // end events alternating.
            AddBattleCountDownPanel();
            AddStageProgress();
            AddBattleFuncPanel();
            HideFuncPanel();
            RemoveDeployPanel();
            RemoveGuidePanel();
        }

        private void OnStageEnd()
        {
           // Stage end undoes stage start and also removes the low-HP mask if it is showing.
           _stagePanel.IsActive = true;
           
            RemoveBattleCountDownPanel();
            RemoveHpLowMask();
            RemoveStageProgress();
            RemoveBattleFuncPanel();
            ShowFuncPanel();
            ShowBg();
        }
        
        #endregion
        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.StageStartEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.StageEndEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.CoreHpDangerousEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.CoreHpRecoverEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.PlayerLevelUpEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.DeployEnterEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.DeployExitEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.BuildFoundationFinishEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.BuildTowerFinishEvent>(OnHandleEventMessage);
            
        }

        private void OnHandleEventMessage(IEventMessage message)
        {

            // Each check is a separate if, so each message runs its own branch only.
            if (message is GameEventDefine.StageStartEvent)
            {
                OnStageStart();
            }

            if (message is GameEventDefine.StageEndEvent)
            {
                OnStageEnd();
            }

            if (message is GameEventDefine.CoreHpDangerousEvent)
            {
                AddHpLowMask();
            }

            if (message is GameEventDefine.CoreHpRecoverEvent)
            {
                RemoveHpLowMask();
            }
            
            if (message is GameEventDefine.DeployEnterEvent)
            {
                OnEnterDeploy();
            }

            if (message is GameEventDefine.DeployExitEvent)
            {
                OnEnterStageSelect();
            }
            
            if (message is GameEventDefine.BuildFoundationFinishEvent)
            {
                // Both building events rerun the guide check so its step can advance.
                CheckGuide();
            }

            if (message is GameEventDefine.BuildTowerFinishEvent)
            {
                CheckGuide();
            }
        }

        private void AddHpLowMask()
        {
            // The guard keeps repeated danger events from stacking masks.
            if (_lowHpMask != null) return;
            _lowHpMask = new UILowHpMaskController(null);
            AddWidget(_lowHpMask);
            _lowHpMask.Root = _view.MaskRoot;
        }

        private void RemoveHpLowMask()
        {
            if (_lowHpMask == null) return;
            RemoveWidget(_lowHpMask);
            _lowHpMask = null;
        }

        private void AddStageProgress()
        {
           _stageProgress = new UIStageProgressController(null);
            AddWidget(_stageProgress);
            _stageProgress.Root = _view.StageProgressRoot;
        }

        private void RemoveStageProgress()
        {
            if (_stageProgress == null) return;
            RemoveWidget(_stageProgress);
            _stageProgress = null;
        }

        private void AddBattleCountDownPanel()
        {
            _battleCountDownPanel = new UIBattleCountDownPanelController(null);
            AddWidget(_battleCountDownPanel);
            _battleCountDownPanel.Root = _view.CountDownRoot;
        }

        private void RemoveBattleCountDownPanel()
        {
            if (_battleCountDownPanel == null) return;
            RemoveWidget(_battleCountDownPanel);
            _battleCountDownPanel = null;
        }

        private void AddBattleFuncPanel()
        {
            _battleFuncPanel = new UIBattleFuncPanelController(null);
            AddWidget(_battleFuncPanel);
            _battleFuncPanel.Root = _view.BattleFuncRoot;
        }

        private void RemoveBattleFuncPanel()
        {
            if (_battleFuncPanel == null) return;
            RemoveWidget(_battleFuncPanel);
            _battleFuncPanel = null;
        }

        private void AddDeployPanel()
        {
            _deployPanelController = new UIDeployPanelController(null);
            AddWidget(_deployPanelController);
            _deployPanelController.Root = _view.DeployPanelRoot;
        }

        private void RemoveDeployPanel()
        {
            if (_deployPanelController == null) return;
            RemoveWidget(_deployPanelController);
            _deployPanelController = null;
        }

        private void ShowFuncPanel()
        {
            // The function panels are built from scratch each time they are shown, with no
            // existing-panel check.
            AddFuncTopPanel();
            AddFuncBarPanel();
        }

        private void HideFuncPanel()
        {
            RemoveFuncTopPanel();
            RemoveFuncBarPanel();
        }
        
        private void AddFuncTopPanel()
        {
            _funcTopPanelController = new UIFuncTopPanelController(null);
            AddWidget(_funcTopPanelController);
            _funcTopPanelController.Root = _view.FuncTopPanelRoot;
        }

        private void RemoveFuncTopPanel()
        {
            if (_funcTopPanelController == null) return;
            RemoveWidget(_funcTopPanelController);
            _funcTopPanelController = null;
        }

        private void AddFuncBarPanel()
        {
            _funcBarPanelController = new UIFuncBarPanelController(null);
            AddWidget(_funcBarPanelController);
            _funcBarPanelController.Root = _view.FuncBarPanelRoot;
        }

        private void RemoveFuncBarPanel()
        {
            if (_funcBarPanelController == null) return;
            RemoveWidget(_funcBarPanelController);
            _funcBarPanelController = null;
        }

        /// <summary>
        /// The guide appears only outside battle while the highest unlocked stage is 1; otherwise
        /// any guide panel is removed.
        /// </summary>
        private void CheckGuide()
        {
            if (Locator.BattleManager.IsInBattle || Locator.DataManager.GetMaxStageIndex() > 1)
            {
                RemoveGuidePanel();
                return;
            }

            if (_guidePanelController == null)
            {
                // AddGuidePanel sets the step itself, so this path returns without calling
                // CheckGuideStep again.
                AddGuidePanel();
                return;
            }
            CheckGuideStep();
        }
        
        private void AddGuidePanel()
        {
            _guidePanelController = new UIGuidePanelController(null);
            AddWidget(_guidePanelController);
            _guidePanelController.Root = _view.GuidePanelRoot;
            
            CheckGuideStep();
        }

        /// <summary>
        /// Steps follow progress, with towers checked first: any tower gives step 3, else any
        /// foundation gives 2, else 1.
        /// </summary>
        private void CheckGuideStep()
        {
            if (_guidePanelController == null) {return;}
            
            if (Locator.DataManager.GetIsAnyOneTower())
            {
                _guidePanelController.SetStepIndex(3);
            }
            else if (Locator.DataManager.GetIsAnyOneFoundation())
            {
                _guidePanelController.SetStepIndex(2);
            }
            else
            {
                _guidePanelController.SetStepIndex(1);
            }
           
        }

        private void RemoveGuidePanel()
        {
            if (_guidePanelController == null) return;
            RemoveWidget(_guidePanelController);
            _guidePanelController = null;
        }
        
        private void HideBg()
        {
            // Both images fade to 0 over one second, but only the Bg tween's completion hides the
            // two objects and reruns CheckGuide.
            _hideBgMaskTweener = _view.BgMask.DOFade(0, 1f);
            _hideBgTweener = _view.Bg.DOFade(0f, 1f).OnComplete(() =>
            {
                _view.Bg.gameObject.SetActive(false);
                _view.BgMask.gameObject.SetActive(false);
                _hideBgTweener = null;
                CheckGuide();
            });
        }

        private void ShowBg()
        {
            // DOTween's Kill stops the pending fade without running its OnComplete, which would
            // otherwise hide the background just restored.
            if (_hideBgTweener != null)
            {
                _hideBgTweener.Kill();
                _hideBgTweener = null;
            }

            if (_hideBgMaskTweener != null)
            {
                _hideBgMaskTweener.Kill();
                _hideBgMaskTweener = null;
            }
            
            _view.Bg.gameObject.SetActive(true);
            _view.BgMask.gameObject.SetActive(true);
            // A 0.01 s fade puts full alpha back almost at once after a fade-out.
            _view.Bg.DOFade(1f,0.01f);
            _view.BgMask.DOFade(1f,0.01f);
        }

        private void ClearLoadingView()
        {
            // GameObject.Find matches an active object by name; when none is found nothing
            // happens.
            var patchWindowInstance = GameObject.Find("PatchWindowInstance");
            if (patchWindowInstance != null)
            {
                UnityEngine.Object.Destroy(patchWindowInstance);
            }
        }

        private void AddDebugPanel()
        {
            Debug.LogWarning("加载 Debug Panel");
            // Added under DebugPanelRoot like every other child, with a warning logged on each
            // load.
            var sendDiamondDebugPanelController = new UIDebugPanelController(null);
            AddWidget(sendDiamondDebugPanelController);
            sendDiamondDebugPanelController.Root = _view.DebugPanelRoot;
        }
    }
}
