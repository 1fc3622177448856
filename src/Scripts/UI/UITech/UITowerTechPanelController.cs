/*
 * Tower tech panel inside the tech window. It loads the enabled tower types, and the arrows
 * forwarded by UITechController cycle _towerIndex with wraparound. Each change of tower type
 * broadcasts TowerTechUpdateIndexEvent and rebuilds one cell per configured tech id. A loaded
 * callback counts the cells down, and once every cell has loaded it reverses their sibling order.
 * GetTechInfo picks the tech the upgrade button should unlock.
 */
using System;
using cfg;
using GameBase;
using System.Collections.Generic;
using System.Linq;
using static GameScripts.EventDefines.GameEventDefine;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechPanelController : UIWidgetController
    {
        private UITowerTechPanelView _view;
        
        private List<int> _towerTypeList;
        
        //当前塔类型特殊能力的条目List
        private List<int> _techIdList;//这里存的是towerTechId
        
        //当前塔类型科技cell
        private List<UITowerTechCellController> _techCellList = new List<UITowerTechCellController>();
        
        /// <summary>
        /// Starts at 0, so the first enabled tower type is shown first.
        /// </summary>
        private int _towerIndex;
        private int _towerType;
        
        private int _cellCount;
        
        public UITowerTechPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            _prefabPath = "UITowerTechView";
        }
        
        protected override void Inited()
        {
            _view = _viewObj.GetComponent<UITowerTechPanelView>();
            
            InitTowerList();
            UpdateTowerType();
        }
        
        public void InitTowerList()
        {
            _towerTypeList = GameScripts.GameFunc.TowerFunc.GetEnableTowerList();
        }

        /// <summary>
        /// 左移按钮
        /// </summary>
        public void OnLeftClick()
        {
            _towerIndex--;
            if (_towerIndex < 0)
            {
                // Wraps to the end. For example, with 4 types, pressing left at index 0 gives
                // index 3.
                _towerIndex = _towerTypeList.Count - 1;
            }
            UpdateTowerType();
        }
        
        public void OnRightClick()
        {
            _towerIndex++;
            if (_towerIndex >= _towerTypeList.Count)
            {
                // Wraps to the start. For example, with 4 types, pressing right at index 3 gives
                // index 0.
                _towerIndex = 0;
            }
            UpdateTowerType();
        }

        private void UpdateTowerType()
        {
            var towerType = _towerTypeList[_towerIndex];
            // If the type has not changed, nothing is rebuilt. For example, with a single enabled
            // type, both arrows wrap back to index 0 and return here.
            if (_towerType == towerType)
            {
                return;
            }
            _towerType = towerType;
            
            // The event is sent before rebuilding. UITechController uses it to update the tower
            // icon and name.
            TowerTechUpdateIndexEvent.SendEventMessage(_towerType);
            UpdateList();
        }
        
        /// <summary>
        /// 更新科技列表
        /// </summary>
        private void UpdateList()
        {
            RemoveAllWidget();

            var techDic = GameBase.Locator.ConfigManager.GetTowerTechList(_towerType);
            // Cells follow the key order of the config dictionary. _cellCount starts at the number
            // of cells expected to load.
            _techIdList = techDic.Keys.ToList();
            _cellCount = _techIdList.Count;
            foreach (var techId in _techIdList)
            {
                // Even tech ids use the right prefab and odd ids the left. For example, 101 goes
                // left and 102 goes right.
                var isRightChild = (techId % 2 == 0);

                // The argument order must match UITowerTechCellController.Init: type, tech id,
                // side flag.
                List<object> arguments = new List<object>();
                arguments.Add(_towerType);
                arguments.Add(techId);
                arguments.Add(isRightChild);

                var cell = new UITowerTechCellController(arguments);
                AddWidget(cell);
                cell.Root = _view.ContentRoot;
                _techCellList.Add(cell);
                cell.SetLoadedAction(SortTechItem);
            }
        }

        private void SortTechItem()
        {
            // Each loaded cell decrements the count, and only the last one to finish goes on to
            // reorder.
            _cellCount--;
            if (_cellCount > 0)
            {
                return;
            }

            for (int i = 0; i < _techCellList.Count; i++)
            {
                int index = _techCellList.Count - 1 - i;
                // This reverses the order. For example, with 3 cells, the last added gets sibling
                // index 0 and the first gets index 2.
                _techCellList[index].SiblingsIndex = i;
            }
        }
        
        public (int, int) GetTechInfo()
        {
            // Returns the first tech, in list order, whose learned level is below its configured
            // maximum. When all are maxed or the list is empty, it returns (-1, -1).
            foreach (var techId in _techIdList)
            {
                var maxLv = Locator.ConfigManager.GetTowerTechMaxLevel(_towerType, techId);
                if (Locator.DataManager.GetTowerTechLevel(_towerType,techId) < maxLv)
                {
                    return (_towerType, techId);
                }
            } 
            
            return (-1, -1);
        }
    }
}
