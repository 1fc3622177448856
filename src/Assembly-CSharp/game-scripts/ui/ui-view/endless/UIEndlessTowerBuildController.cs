/*
 * Lists the towers that can be built on one plot, whose index comes in argument 0. One cell is
 * made for each tower id the endless battle agent reports, and each cell receives the plot index
 * and the tower id. Opening pauses the time scale and unloading restores the battle time scale.
 * The window closes on a mask click or when a tower build event arrives.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.DataModel;
using GameScripts.EndlessGameAgent;
using static GameScripts.EventDefines.EndlessEventDefine;
using GameScripts.GameFunc;
using GameScripts.UI.UIBattle;
using UI;
using UniFramework.Event;
using UnityEngine.Events;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerBuildController : UILayerController
    {
        private UIEndlessTowerBuildView _view;
        private int _plotIndex;

        public UIEndlessTowerBuildController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessTowerBuildView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIEndlessTowerBuildView>();
            _view.InitView();
            _plotIndex = (int)_arguments[0];
            _view.MaskBtn.SetClick(CloseSelf);
            UpdateCell();
            Locator.GameManager.StopTimeScale();
        }

        private void UpdateCell()
        {
            // With no endless battle agent or no list, no cells are made and the window stays open
            // empty until the mask is clicked.
            var towerList = Locator.BattleManager.EndlessBattleAgent?.GetEnableBuildTowerIdList();
            if (towerList == null)
            {
                return;
            }

            foreach (var id in towerList)
            {
                // Cell arguments are [plotIndex, towerId], e.g. plot 2 and tower 5 give [2, 5].
                List<object> arguments = new List<object>() { _plotIndex, id };
                UIEndlessTowerBuildCellController controller =
                    new UIEndlessTowerBuildCellController(arguments);
                controller.Root = _view.CellRoot;
                AddWidget(controller);
            }
        }

        public static UIEndlessTowerBuildController CreateWindow(List<object> arguments)
        {
            return new UIEndlessTowerBuildController(arguments);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Build event closes the window; OnUnload then restores the battle time scale.
            _eventGroup.AddListener<EndlessBuildTowerEvent>(OnHandleEventMessage);
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            Locator.GameManager.SetBattleTimeScale();
        }

        protected void OnHandleEventMessage(IEventMessage message)
        {
            if (message is EndlessBuildTowerEvent)
            {
                CloseSelf();
            }
        }
    }
}
