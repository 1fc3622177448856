/*
 * Fills one skill row of the core tech detail view: once the prefab is loaded, it reads a skill
 * type and its parameter list from the constructor arguments, then sets the row's description text
 * and icon through CoreFunc.
 */
using System.Collections.Generic;
using GameScripts.GameFunc;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailSkillCellController : UIWidgetController
    {
        private UICoreTechDetailSkillCellView _view;
        private int _skillType;
        private List<int> _skillParams;

        public UICoreTechDetailSkillCellController(List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICoreTechDetailSkillCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICoreTechDetailSkillCellView>();
            // Arguments must be an int followed by a List<int>; any other order or type throws an
            // InvalidCastException in these casts.
            _skillType = (int)_arguments[0];
            _skillParams = (List<int>)_arguments[1];
            _view.DesLabel.text = CoreFunc.GetSkillDes(_skillType, _skillParams);
            _view.Icon.SpriteName = CoreFunc.GetCoreTechSkillIconSpriteName(_skillType);
        }
    }
}
