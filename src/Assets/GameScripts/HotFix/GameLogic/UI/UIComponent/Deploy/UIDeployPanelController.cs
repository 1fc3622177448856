/*
 * Drives the deploy panel widget, where Inited binds the view after the prefab loads and wires the
 * start and back buttons. Start shows a notice and stops when the tower check returns true.
 * Otherwise it starts a battle only if the energy check passes. Back raises the deploy-exit event.
 */
using System.Collections.Generic;
using static GameScripts.EventDefines.GameEventDefine;
using UI;

public class UIDeployPanelController : UIWidgetController
{
    public UIDeployPanelController(List<object> arguments) : base(arguments)
    {
    }

    private UIDeployPanelView _view;

    protected override void Init()
    {
        base.Init();
        _prefabPath = "UIDeployPanel";
    }

    protected override void Inited()
    {
        base.Inited();
        _view = _viewObj.GetComponent<UIDeployPanelView>();
        _view.InitView();

        _view.StartBtn.SetClick(OnStartClick);
        _view.BackBtn.SetClick(OnBackClick);
    }

    private void OnStartClick()
    {
        if (GameScripts.GameFunc.StageFunc.CheckTowerCount())
        {
            GameBase.Locator.NoticeManager.OnNotice("请先建造防御塔。");
            return;
        }


        if (GameScripts.GameFunc.StageFunc.CheckStageEnergy())
        {
            // The current stage index is read as text from the shared context and parsed; the
            // config lookup then turns it into the stage Id passed to the battle.
            var curStageIndex = int.Parse(GameBase.Context.Get("CUR_STAGE_INDEX"));
            var curStageConfig = GameBase.Locator.ConfigManager.GetStage(curStageIndex);
            GameBase.Locator.BattleManager.StartBattle(curStageConfig.Id);
        }
    }

    private void OnBackClick()
    {
        DeployExitEvent.SendEventMessage();
    }
}
