/*
 * Fills the core tech detail panel once its view is loaded. It shows the current tech id as the
 * level, then adds one entry cell per core attribute and one skill cell per skill under their own
 * containers. Each cell gets its key and value as a two-item argument list.
 */
using System.Collections.Generic;
using System.Linq;
using cfg;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailPanelController : UIWidgetController
    {
        private UICoreTechDetailPanelView _view;

        public UICoreTechDetailPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICoreTechDetailPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICoreTechDetailPanelView>();
            UpdateLevel();
            UpdateEntry();
            UpdateSkill();
        }

        private void UpdateLevel()
        {
            // The level label shows the current tech id itself, not a separate level number.
            _view.LevelLabel.text = GameBase.Locator.DataManager.GetCurTechId().ToString();
        }

        private void UpdateEntry()
        {
            var coreDic = GameFunc.CoreFunc.GetCoreTechAttributeDic();
            foreach (var kv in coreDic)
            {
                // Keys of zero or below get no row.
                if(kv.Key <= 0)continue;
                var uiCoreTechDetailEntryCellController = new UICoreTechDetailEntryCellController(new List<object>(){kv.Key,kv.Value});
                uiCoreTechDetailEntryCellController.Root = _view.CoreEntryRoot;
                AddWidget(uiCoreTechDetailEntryCellController);
            }
        }

        private void UpdateSkill()
        {
            var skillDic = GameFunc.CoreFunc.GetSkillDic().ToList();
            // Sorts by key in descending order, so the skill with the highest key is added, and
            // listed, first.
            skillDic.Sort((itema, itemb)=>itemb.Key.CompareTo(itema.Key));
            foreach (var kv in skillDic)
            {
                // As with attributes, skill keys of zero or below are skipped.
                if(kv.Key <= 0)continue;
                var uiCoreTechDetailSkillCellController = new UICoreTechDetailSkillCellController(new List<object>(){kv.Key,kv.Value});
                uiCoreTechDetailSkillCellController.Root = _view.CoreSkillRoot;
                AddWidget(uiCoreTechDetailSkillCellController);
            }
        }
    }
}
