/*
 * Drives one cell in the tower build list for a single tower type, passed as the first constructor
 * argument. Init records the type and prefab name, and Inited wires the loaded view. Inited fills
 * the tower's stats, creates one cost widget per level-1 cost entry and shows which later player
 * level raises the build limit. A click only broadcasts the tower type through
 * BuildTowerSelectEvent. The selection highlight is set from outside through SetSelected.
 */
using System.Collections.Generic;
using GameScripts.EventDefines;
using GameScripts.GameFunc;
using GameScripts.UI.UICommon;
using UI;
using UniFramework.Event;
using UnityEngine.UI;

namespace UI
{
    public class UIBuildTowerCellController:UIWidgetController
    {
        private int _towerType;

        private UIBuildTowerCellView _view;
        public UIBuildTowerCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            // The unboxing cast needs the first argument to be a boxed int, otherwise it throws
            // InvalidCastException.
            _towerType = (int)_arguments[0];
            _prefabPath = "UIBuildTowerCell";
        }

        protected override void Inited()
        {
            // Inited reads _viewObj, so it must run after the prefab instance exists.
            _view = _viewObj.GetComponent<UIBuildTowerCellView>();
            _view.SetTower(_towerType);
            SetSelected(false);
            UpdateTowerCost();
            _view.Btn.SetClick(OnClick);
            UpdateLimitTip();
        }

        /// <summary>
        /// Walks upward from the player's current level until a level config lists this tower type
        /// in TowerTypeCountMax, or GetPlayerLevel returns null. For example, at level 3 with no
        /// entry at level 4 and Count 2 at level 5, the label names level 5 and count 2. If no
        /// later level lists the type, the label stays empty.
        /// </summary>
        private void UpdateLimitTip()
        {
            _view.LimitTipLabel.text = "";
            var level = GameBase.Locator.DataManager.Level;
            while (true)
            {
                level++;
                var cfg = GameBase.Locator.ConfigManager.GetPlayerLevel(level);
                if (cfg == null)
                {
                    break;
                }

                var item = cfg.TowerTypeCountMax.Find(item => item.ItemId==_towerType);
                if (item!=null)
                {
                    _view.LimitTipLabel.text = $"玩家等级{level}增加建造数量{item.Count}";
                    break;
                }
            }
        }

        /// <summary>
        /// Costs are always read from the level-1 tower config, and each LevelCost entry becomes
        /// its own UICostValueItemController placed under CostRoot.
        /// </summary>
        private void UpdateTowerCost()
        {
            _view.CostLabel.text = "建造消耗:";
            var cfg = GameBase.Locator.ConfigManager.GetTower(_towerType, 1);
            foreach(var subItem in cfg.LevelCost)
            {
                var args = new List<object>();
                args.Add(subItem);
                var widget = new UICostValueItemController(args);
                widget.Root = _view.CostRoot;
                AddWidget(widget);
            }
        }
        
        
        private void OnClick()
        { 
            GameEventDefine.BuildTowerSelectEvent.SendEventMessage(_towerType);
        }

        public void SetSelected(bool isSelected)
        {
            _view.SelectedObj.SetActive(isSelected);
        }
        
    }
}
