/*
 * Places one move-target button over a plot and moves the tower there when it is pressed. Its
 * arguments are the tower guid, then the target plot index. On load it converts the plot's world
 * position to a point on the battle UI canvas and raises the button 20 units above it. A click
 * asks the data manager to move the tower and then closes the move window.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts;
using UnityEngine.Events;

namespace UI
{
    public class UITowerTransBtnController : UIWidgetController
    {
        private UITowerTransBtnView _view;
        private string _towerGuid;
        private int _plotIndex;
        public UITowerTransBtnController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerTransBtn";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerTransBtnView>();
            _view.TransBtn.SetClick(OnTransBtnClick);
            _towerGuid = _arguments[0] as string;
            _plotIndex = (int)_arguments[1];

            var blockPos = GameUtils.GetBlockPosition(CodeConfig.PlotPositions[_plotIndex]);
            var screenPos = GameUtils.WorldToScreenPoint(Locator.UIManager.BattleUICanvasRect, blockPos);
            _view.transform.localPosition = screenPos + new UnityEngine.Vector3(0, 20, 0);
        }

        private void OnTransBtnClick()
        {
            Locator.DataManager.TransTowerOperation(_towerGuid, _plotIndex);
            Locator.UIManager.CloseWindow(WINDOWSIGN.TOWER_TRANS);
        }
    }
}
