/*
 * Tech window with two tabs, core tech and tower tech, switched by _isCoreTech. Inited wires the
 * buttons, fills the two tech point counters, builds the active tab's panel and shows the core
 * tech level. It also registers both tab buttons with the red dot manager. A panel is created only
 * when its tab is first shown and is then kept and toggled with IsActive. The upgrade button
 * unlocks either the next core tech or the tower tech chosen by the tower panel. Event handlers
 * refresh the counters, the level label and the tower icon and name.
 */
using cfg;
using static GameScripts.EventDefines.GameEventDefine;
using UI;
using UnityEngine.Events;

namespace GameScripts.UI.UITech
{
    public class UITechController : UILayerController
    {
        private UITechView _view;

        private UIWidgetController _coreTechPanel;
        private UITowerTechPanelController _towerTechPanel;

        /// <summary>
        /// Defaults to true, so the window opens on the core tech tab.
        /// </summary>
        private bool _isCoreTech = true;
        
        /// <summary>
        /// The constructor is protected; windows are built through CreateWindow.
        /// </summary>
        protected UITechController(System.Collections.Generic.List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITechView";
        }
        
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITechView>();
            _view.InitView();
            
            _view.CloseBtn.SetClick(CloseSelf);
            _view.CoreTechPointItem.SetItemId((int)GameScripts.Enum.VALUE_ITEM_TYPE.CoreTechPoint);
            _view.TowerTechPointItem.SetItemId((int)GameScripts.Enum.VALUE_ITEM_TYPE.TowerTechPoint);

            _view.CoreTechBtn.SetClick(OnCoreTechBtnClick);
            _view.TowerTechBtn.SetClick(OnTowerTechBtnClick);
            
            _view.UpgradeBtn.SetClick(OnUpgradeBtnClick);
            _view.DetailBtn.SetClick(OnDetailBtnClick);
            _view.TowerLeftBtn.SetClick(OnTowerTechLeftBtnClick);
            _view.TowerRightBtn.SetClick(OnTowerTechRightBtnClick);
            
            UpdateBtnState();
            UpdatePanel();

            UpdateCoreTechLv();
            // Stores the anchor transform and offset for the "CoreTech" red dot before registering
            // this window under that key. The same pattern follows for "TowerTech".
            RedDotRootDic["CoreTech"] = (_view.CoreTechBtn.transform, new UnityEngine.Vector2(36f, 47f));
            GameBase.Locator.RedDotManager.Register("CoreTech", this);
            RedDotRootDic["TowerTech"] = (_view.TowerTechBtn.transform, new UnityEngine.Vector2(36f, 47f));
            GameBase.Locator.RedDotManager.Register("TowerTech", this);
        }
        
        public static UITechController CreateWindow(System.Collections.Generic.List<object> arguments)
        {
            return new UITechController(arguments);
        }
        
        /// <summary>
        /// 更新按钮的状态 
        /// </summary>
        private void UpdateBtnState()
        {
            _view.CoreTechBtn.SetSelect(_isCoreTech);
            _view.TowerTechBtn.SetSelect(!_isCoreTech);
        }

        /// <summary>
        /// 更新核心科技的等级
        /// </summary>
        private void UpdateCoreTechLv()
        {
            // The label shows the current core tech id as the level.
            _view.CoreTechLevelLabel.text = GameBase.Locator.DataManager
                .GetCurTechId().ToString();
        }
        
        //--------------------面板切换逻辑------------------
        private void UpdatePanel()
        {
            // Only the selected tab's panel is created here, and only if it does not exist yet.
            // Later switches reuse it.
            if (_isCoreTech)
            {
                if (_coreTechPanel == null)
                {
                    InitCoreTechPanel();
                }
            }
            else
            {
                if (_towerTechPanel == null)
                {
                    InitTowerTechPanel();
                }
            }

            // Both checks are needed because the unselected tab's panel may never have been
            // created.
            if (_coreTechPanel != null)
            {
                _coreTechPanel.IsActive = _isCoreTech;
            }

            if (_towerTechPanel != null)
            {
                _towerTechPanel.IsActive = !_isCoreTech;
            }
            
            _view.CoreControlNode.gameObject.SetActive(_isCoreTech);
            _view.TowerControlNode.gameObject.SetActive(!_isCoreTech);
        }
        
        /// <summary>
        /// 核心科技面板 
        /// </summary>
        private void InitCoreTechPanel()
        {
            _coreTechPanel = new UICoreTechPanelController(null);
            AddWidget(_coreTechPanel);
            _coreTechPanel.Root = _view.ContentRoot;
        }
        
        /// <summary>
        /// 塔科技面板 
        /// </summary>
        private void InitTowerTechPanel()
        {
            _towerTechPanel = new UITowerTechPanelController(null);
            AddWidget(_towerTechPanel);
            _towerTechPanel.Root = _view.ContentRoot;
        }
        
        private void OnCoreTechBtnClick()
        {
            // Clicking the tab that is already selected does nothing.
            if (_isCoreTech)
            {
                return;
            }
            _isCoreTech = true;
            
            UpdateBtnState();
            UpdatePanel();
        }
        
        private void OnTowerTechBtnClick()
        {
            if (!_isCoreTech)
            {
                return;
            }
            _isCoreTech = false;

            UpdateBtnState();
            UpdatePanel();
        }
        /// <summary>
        /// 塔科技左移 
        /// </summary>
        private void OnTowerTechLeftBtnClick()
        {
            // The tower panel is null until the tower tab has been opened once.
            if (_towerTechPanel == null)
            {
                return;
            }
            _towerTechPanel.OnLeftClick(); 
        }
        
        /// <summary>
        /// 塔科技右移
        /// </summary>
        private void OnTowerTechRightBtnClick()
        {
            if (_towerTechPanel == null)
            {
                return;
            }
            _towerTechPanel.OnRightClick();
        }
        
        /// <summary>
        /// 更新塔的图片
        /// </summary>
        /// <param name="towerType"></param>
        private void UpdateTowerImg(int towerType)
        {
            // The sprite name is built from the type. For example, type 3 gives "dby_ta_c03". The
            // name comes from the type's level 1 config.
            _view.TowerIcon.SpriteName = $"dby_ta_c0{towerType}";
            var tower = GameBase.Locator.ConfigManager
                .GetTower(towerType, 1);
            _view.TowerNameLabel.text = tower.Name;
        }
        
        /// <summary>
        /// 打开科技详情 
        /// </summary>
        private void OnDetailBtnClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.TECH_DETAIL, null);
        }
        
        /// <summary>
        /// 升级按钮
        /// </summary>
        private void OnUpgradeBtnClick()
        {
            if (_isCoreTech)
            {
                // The next core tech id is looked up in config. A null entry means there is no
                // further level, so a notice is shown and nothing is unlocked.
                var techId = GameBase.Locator.DataManager.GetNextTechId();
                var coreTechData = GameBase.Locator.ConfigManager.GetCoreTech(techId);
                if (coreTechData == null)
                {
                    GameBase.Locator.NoticeManager.OnNotice("核心科技已升至最高级别");
                    return;
                }
                
                GameBase.Locator.DataManager.UnlockCoreTechOperation(techId);
            }
            else
            {
                // In the tower tab the panel exists, because UpdatePanel created it on switching.
                // Its result, including (-1, -1) when every tech is at max level, goes straight to
                // the data manager.
                var (towerType, techId) = _towerTechPanel.GetTechInfo();

                GameBase.Locator.DataManager.UnlockTowerTechOperation(towerType, techId);
            }
        }
        
        //------------------消息监听部分-----------------------
        protected override void AddListeners()
        {
            _eventGroup.AddListener<ItemUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<CoreTechUnlockEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<TowerTechUpdateIndexEvent>(OnHandleEventMessage);
        }
        /// <summary>
        /// 消息管理中心
        /// </summary>
        /// <param name="message"></param>
        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            // The checks are independent, so one message can match more than one branch.
            if (message is ItemUpdateEvent)
            {
                _view.CoreTechPointItem.UpdateCount((int)GameScripts.Enum.VALUE_ITEM_TYPE.CoreTechPoint);
                _view.TowerTechPointItem.UpdateCount((int)GameScripts.Enum.VALUE_ITEM_TYPE.TowerTechPoint);
            }

            if (message is CoreTechUnlockEvent)
            {
                UpdateCoreTechLv();
            }

            if (message is TowerTechUpdateIndexEvent techUpdateIndexEvent)
            {
                // Index carries the tower type that UITowerTechPanelController sends when its
                // tower type changes.
                UpdateTowerImg(techUpdateIndexEvent.Index);
            }
        }
    }
}
