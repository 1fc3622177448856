/*
 * Drives one core tech item. SetTechId loads the tech's config, and UpdateView pushes the state,
 * description, icon, line and build count to the view. The view and the config arrive separately,
 * so Inited and SetTechId both call UpdateView, and it returns early until both exist. Upgrade
 * plays an animation and refreshes only the state after a delay.
 */
using System.Collections.Generic;
using cfg;
using static GameScripts.EventDefines.GameEventDefine;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITechCellController : UIWidgetController
    {
        private UITechCellView _view;
        private int _techId;
        private CoreTech _techConfig;

        public int TechId => _techId;
        public UITechCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            _prefabPath = "UICoreTechItemView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITechCellView>();
            UpdateView();
        }

        public void SetTechId(int techId)
        {
            _techId = techId;
            _techConfig = GameBase.Locator.ConfigManager.GetCoreTech(techId);
            UpdateView();
        }

        public void UpdateView()
        {
            if (_techConfig == null)
            {
                return;
            }

            if (_view == null)
            {
                return;
            }
            
            _view.SetState(GetTechState());
            _view.SetDes(GetTechDes());
            _view.SetIconSprite(GameFunc.CoreFunc.GetCoreTechIconSpriteName(_techId));
            // Only tech 1 hides the line; every other id shows it.
            _view.SetLineActive(_techId != 1);
            _view.SetBuildCount(_techConfig.TowerCount);
        }

        public void Upgrade()
        {
            _view.PlayUpgradeAni();
            // The state is recomputed only when the 0.92 s timer fires, so the view keeps its
            // earlier state until then.
            GameBase.Locator.TimerManager.CreateOnceTimer(0.92f, () => { _view.SetState(GetTechState()); });
        }

        private string GetTechDes()
        {
            // An attribute takes precedence over a skill, and a config with neither gives an empty
            // description.
            if (_techConfig.Attribute.ItemId > 0)
            {
                return GameFunc.CoreFunc.GetCoreTechAttributeDes(_techConfig.Attribute.ItemId,_techConfig.Attribute.Count);
            }
            if (_techConfig.Skill > 0)
            {
                return GameFunc.CoreFunc.GetSkillDes(_techConfig.Skill,_techConfig.SkillParams);
            }

            return "";
        }

        private UITechCellView.State GetTechState()
        {
            // The checks run in order, so an unlocked tech reports Upgraded even if the player's
            // level is now below LevelNeed.
            if (GameBase.Locator.DataManager.GetCoreTechState(_techId) == (int)GameScripts.Enum.CORE_TECH_STATE.Unlock)
            {
                return UITechCellView.State.Upgraded;
            }
            if (GameBase.Locator.DataManager.Level < _techConfig.LevelNeed)
            {
                return UITechCellView.State.LevelNotReach;
            }
            // Tech ids are treated as a chain: tech 5 with tech 4 still in state 0 gives
            // PreTechNotUpgrade. Tech 1 has id 0 before it, so it skips this check.
            var preTechId = TechId - 1;
            if (preTechId > 0 && GameBase.Locator.DataManager.GetCoreTechState(preTechId) == 0)
            {
                return UITechCellView.State.PreTechNotUpgrade;
            }
            return UITechCellView.State.CanUpgrade;
        }
    }

}
