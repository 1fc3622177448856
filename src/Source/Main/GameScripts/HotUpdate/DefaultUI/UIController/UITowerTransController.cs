/*
 * Opens the tower move window for the tower whose guid is the first argument. After loading, it
 * collects each plot in the foundation state and adds one move-target button widget per plot under
 * the button root, passing the guid and that plot's index. The mask button closes the window.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.DataModel;
using GameScripts.Enum;
using UnityEngine.Events;

namespace UI
{
    public class UITowerTransController : UILayerController
    {
        private UITowerTransView _view;
        private string _towerGuid;
        protected UITowerTransController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerTransView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerTransView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _towerGuid = (string)_arguments[0];
            var dic = Locator.DataManager.GetPlotDataDic();
            List<int> plotIndexList = new List<int>();
            // Only plots whose state is FOUNDATION become targets; e.g. if plots 2 and 5 qualify,
            // two buttons are created.
            foreach (PlotData plotData in dic.Values)
            {
                if (plotData.State == PLOT_STATE.FOUNDATION)
                {
                    plotIndexList.Add(plotData.Index);
                }
            }
            foreach (var plotIndex in plotIndexList)
            {
                var wgtArguments = new List<object>();
                wgtArguments.Add(_towerGuid);
                wgtArguments.Add(plotIndex);
                var cell = new UITowerTransBtnController(wgtArguments);
                AddWidget(cell);
                cell.Root = _view.BtnRoot;
            }
        }

        public static UITowerTransController CreateWindow(List<object> arguments)
        {
            return new UITowerTransController(arguments);
        }
    }
}
