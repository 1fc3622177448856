/*
 * Popup with three detail tabs: core tech, tower and tower tech. _panelIndex holds the selected
 * tab. Each menu click sets it, then UpdatePanel removes every child widget and builds a fresh
 * panel under PanelRoot. Nothing is kept between switches, and the popup always opens on the core
 * tab.
 */
using UI;

namespace GameScripts.UI.UITech
{
    public class UITechDetailController : UIPopController
    {
        private UITechDetailView _view;
        private int _panelIndex;
        
        protected UITechDetailController(System.Collections.Generic.List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITechDetailView";
        }
        
        public static UITechDetailController CreateWindow(System.Collections.Generic.List<object> arguments)
        {
            return new UITechDetailController(arguments);
        }
        
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITechDetailView>();
            _view.InitView();

            // The core tab is selected on every open, whatever tab was shown last time.
            _panelIndex = (int)PanelTab.Core;
            
            SetTitle("科技详情");
            UpdatePanel();
            
            _view.CoreMenu.SetClick(OnCoreMenuClick);
            _view.TowerMenu.SetClick(OnTowerMenuClick);
            _view.TowerTechMenu.SetClick(OnTowerTechMenuClick);
        }
        
        /// <summary>
        /// 面板数据
        /// </summary>
        private void UpdatePanel()
        {
            // Unlike the tech window's kept panels, the panel is rebuilt on every switch. Clicking
            // the current tab rebuilds it too.
            RemoveAllWidget();
            
            switch (_panelIndex)
            {
                case (int)PanelTab.Core:
                    var corePanel = new UICoreTechDetailPanelController(null);
                    // Here Root is set before AddWidget. UITechController sets it after.
                    corePanel.Root = _view.PanelRoot;
                    AddWidget(corePanel);
                    break;
                case (int)PanelTab.Tower:
                    var towerPanel = new UITowerDetailPanelController(null);
                    towerPanel.Root = _view.PanelRoot;
                    AddWidget(towerPanel);
                    break;
                case (int)PanelTab.TowerTech:
                    var towerTechPanel = new UITowerTechDetailPanelController(null);
                    towerTechPanel.Root = _view.PanelRoot;
                    AddWidget(towerTechPanel);
                    break;
                // An index outside the three tabs leaves the panel area empty.
                default:
                    break;
            }
        }

        private void OnCoreMenuClick()
        {
            _panelIndex = (int)PanelTab.Core;
            UpdatePanel();
        }
        
        private void OnTowerMenuClick()
        {
            _panelIndex = (int)PanelTab.Tower;
            UpdatePanel();
        }
        
        private void OnTowerTechMenuClick()
        {
            _panelIndex = (int)PanelTab.TowerTech;
            UpdatePanel();
        }
    }
}
