/*
 * Runs the collection window, which has three tabs, each tied to a feature unlock: collection
 * (Treasure), gallery and achievement. OnOpen wires the buttons, grays the locked ones and opens a
 * default tab. Each tab click calls CheckFuncOpen first and switches only if that succeeds.
 * Switching swaps two button sprites and shows the tab's panel, which is created on first use
 * under ContentRoot, cached in _panelDic, and afterwards only toggled active. _currentPanelType
 * records which button and panel are current.
 */
using System.Collections.Generic;
using GameScripts.GameFunc;
using UI;
using UnityEngine;

namespace GameScripts.UI.UICollection
{
    public class UICollectionController : UILayerController
    {
        private enum Panel_Type
        {
            Collection = 0,
            Gallery = 1,
            Achievement = 2,
        }
        
        private UICollectionView _view;
        /// <summary>
        /// Starts at Collection, the enum's zero value, so the first UpdateBtn resets the
        /// Collection sprite before highlighting the default tab.
        /// </summary>
        private Panel_Type _currentPanelType;
        private Dictionary<Panel_Type, UILabelButton> _btnDic;
        /// <summary>
        /// Panels built so far, keyed by tab. Entries are added once and never removed.
        /// </summary>
        private Dictionary<Panel_Type, UIBaseController> _panelDic = new Dictionary<Panel_Type, UIBaseController>();
        
        public UICollectionController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICollectionView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UICollectionView>();
            _view.InitView();
            
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.CollectionBtn.SetClick(OnCollectionClick);
            _view.GalleryBtn.SetClick(OnGalleryClick);
            _view.AchievementBtn.SetClick(OnAchievementClick);
            
            // All three buttons start with the unselected sprite; SetPanel then highlights one of
            // them.
            _view.CollectionBtn.SetSprite("rw_anzh_01");
            _view.GalleryBtn.SetSprite("rw_anzh_01");
            _view.AchievementBtn.SetSprite("rw_anzh_01");

            // This must be filled before SetPanel, because UpdateBtn indexes it for both the old
            // tab and the new one.
            _btnDic = new Dictionary<Panel_Type, UILabelButton>()
            {
                {Panel_Type.Collection, _view.CollectionBtn},
                {Panel_Type.Gallery, _view.GalleryBtn},
                {Panel_Type.Achievement, _view.AchievementBtn},
            };

            UpdateBtnGrayState();
            SetPanel(GetDefaultPanelType());
        }

        /// <summary>
        /// Checks Treasure, then Achievement, then Gallery. For example, with Treasure locked and
        /// Achievement open, the window opens on Achievement. If none is open, it still falls back
        /// to Collection, whose button is gray.
        /// </summary>
        private Panel_Type GetDefaultPanelType()
        {
            if (CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Treasure))
            {
                // 默认图鉴:收集品
                return Panel_Type.Collection;
            }

            if (CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Achievement))
            {
                return Panel_Type.Achievement;
            }
            
            if (CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Gallery))
            {
                return Panel_Type.Gallery;
            }
            
            // 默认图鉴:收集品
            return Panel_Type.Collection;
        }

        private void UpdateBtnGrayState()
        {
            SetBtnGray(_view.CollectionBtn, !CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Treasure));
            SetBtnGray(_view.GalleryBtn, !CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Gallery));
            SetBtnGray(_view.AchievementBtn, !CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Achievement));
        }

        private void SetBtnGray(UILabelButton btn, bool isGray)
        {
            btn.SetGray(isGray);
            // Locked buttons get gray text; open ones get the fixed #BECBCE color.
            btn.text.color = isGray ? Color.gray : GameUtils.HexToColor("#BECBCE");
        }

        private void OnCollectionClick()
        {
            // The gray state only uses GetIsFuncOpen, but the click goes through CheckFuncOpen and
            // returns without switching when that reports false.
            var openSuccess = CommonFunc.CheckFuncOpen((int)GameScripts.Enum.FUNCTION.Treasure);
            if (!openSuccess) return;
            SetPanel(Panel_Type.Collection);
        }
        
        private void OnGalleryClick()
        {
            var openSuccess = CommonFunc.CheckFuncOpen((int)GameScripts.Enum.FUNCTION.Gallery);
            if (!openSuccess) return;
            SetPanel(Panel_Type.Gallery);
        }
        
        private void OnAchievementClick()
        {
            var openSuccess = CommonFunc.CheckFuncOpen((int)GameScripts.Enum.FUNCTION.Achievement);
            if (!openSuccess) return;
            SetPanel(Panel_Type.Achievement);
        }
        
        private void SetPanel(Panel_Type panelType)
        {
            UpdateBtn(panelType);
            UpdatePanel(panelType);
        }

        private void UpdateBtn(Panel_Type panelType)
        {
            // The previous button gets the normal sprite and the chosen one gets the selected
            // sprite. Choosing the current tab again leaves it selected.
            _btnDic[_currentPanelType].SetSprite("rw_anzh_01");
            _btnDic[panelType].SetSprite("rw_an_01");
        }

        private void UpdatePanel(Panel_Type panelType)
        {
            // Hides the previous panel before _currentPanelType is overwritten.
            if (_panelDic.ContainsKey(_currentPanelType))
            {
                _panelDic[_currentPanelType].IsActive = false;
            }

            _currentPanelType = panelType;
            
            if (_panelDic.ContainsKey(_currentPanelType))
            {
                _panelDic[panelType].IsActive = true;
            }
            else
            {
                UIWidgetController widgetController = null;
                switch (panelType)
                {
                    case Panel_Type.Collection:
                        widgetController = new UICollectionPanelController(null);
                        break;
                    case Panel_Type.Gallery:
                        widgetController = new UIGalleryPanelController(null);
                        break;
                    case Panel_Type.Achievement:
                        widgetController = new UIAchievementPanelController(null);
                        break;
                }

                // Null only for a tab value outside the switch. In that case nothing is cached,
                // and the next visit tries again.
                if (widgetController != null)
                {
                    AddWidget(widgetController);
                    widgetController.Root = _view.ContentRoot;
                    _panelDic.Add(panelType, widgetController);
                }
            }
        }

        public static UICollectionController CreateWindow(List<object> arguments)
        {
            return new UICollectionController(arguments);
        } 
    }
}
