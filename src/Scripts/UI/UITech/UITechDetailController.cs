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

            _panelIndex = 1;
            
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
            RemoveAllWidget();
            
            switch (_panelIndex)
            {
                case 1:
                    var corePanel = new UICoreTechDetailPanelController(null);
                    corePanel.Root = _view.PanelRoot;
                    AddWidget(corePanel);
                    break;
                case 2:
                    var towerPanel = new UITowerDetailPanelController(null);
                    towerPanel.Root = _view.PanelRoot;
                    AddWidget(towerPanel);
                    break;
                case 3:
                    var towerTechPanel = new UITowerTechDetailPanelController(null);
                    towerTechPanel.Root = _view.PanelRoot;
                    AddWidget(towerTechPanel);
                    break;
                default:
                    break;
            }
        }

        private void OnCoreMenuClick()
        {
            _panelIndex = 1;
            UpdatePanel();
        }
        
        private void OnTowerMenuClick()
        {
            _panelIndex = 2;
            UpdatePanel();
        }
        
        private void OnTowerTechMenuClick()
        {
            _panelIndex = 3;
            UpdatePanel();
        }
    }
}
