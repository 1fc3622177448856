/*
 * Cell for one tech of one tower type. Its arguments are the tower type, the tech id and a flag
 * that picks the right or left prefab. It shows the description of the current level, a
 * "level/max" label and the upgraded and selected states. On a TowerTechUnlockEvent for its tech
 * id, it plays the upgrade animation and refreshes after a timer.
 */
using cfg;
using GameBase;
using static GameScripts.EventDefines.GameEventDefine;
using System.Collections.Generic;
using GameScripts.Enum;
using GameScripts.GameFunc;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechCellController : UIWidgetController
    {
        private UITowerTechCellView _view;
        
        private int _towerType;
        private int _towerTechId;
        
        public UITowerTechCellController(System.Collections.Generic.List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            // The arguments are read in Init because the side flag must choose the prefab before
            // loading.
            _towerType = (int)_arguments[0];
            _towerTechId = (int)_arguments[1];
            var isRightChild = (bool)_arguments[2];
            
            _prefabPath = isRightChild ? "UITowerTechItemRightView" : "UITowerTechItemLeftView";
        }

        protected override void Inited()
        {
            _view = _viewObj.GetComponent<UITowerTechCellView>();
            
            UpdateView(); 
        }

        private void UpdateView()
        {
            var level = Locator.DataManager.GetTowerTechLevel(_towerType, _towerTechId);
            var levelList = Locator.ConfigManager.GetTowerTechLevelList(_towerType, _towerTechId);
            // The maximum level is the number of level entries in config.
            var maxLv = levelList.Count;
            
            // An unlearned tech, at level 0, shows its level 1 description while the label still
            // reads "0/max". For example, it shows "0/3".
            int techLv = level > 0 ? level : 1;
            var config = Locator.ConfigManager.GetTowerTech(_towerType, _towerTechId, techLv);
            if (config != null)
            {
                _view.SetDes(TowerFunc.GetTowerSkillDes(config));
            }

            _view.SetLevel($"{level}/{maxLv}");
            _view.SetUpgraded(level > 0);
            _view.SetSelected(level > 0);
        }

        private void Upgrade()
        {
            _view.PlayUpgradeAni();
            // UpdateView runs once after the fixed delay rather than immediately, so the new level
            // appears after the animation has started.
            Locator.TimerManager.CreateOnceTimer(0.38866666f, UpdateView);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<TowerTechUnlockEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            if (message is TowerTechUnlockEvent receiveTowerTechUnlockEvent)
            {
                // Only the tech id is compared. The panel holds cells of a single tower type at a
                // time.
                if (receiveTowerTechUnlockEvent.TechId == _towerTechId)
                {
                    Upgrade();
                }
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            _view.OnUnload();
        }
    }
}
