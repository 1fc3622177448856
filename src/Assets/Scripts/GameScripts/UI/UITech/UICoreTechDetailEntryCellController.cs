/*
 * Builds one row of the core tech detail list: it reads an attribute id and a value from its
 * arguments, then shows the attribute's configured name and the value as a percentage.
 */
using System.Collections.Generic;
using cfg;
using GameScripts.UI.UIMain;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailEntryCellController : UIWidgetController
    {
        private UICoreTechDetailEntryCellView _view;
        private int _attributeId;
        private int _value;
        public UICoreTechDetailEntryCellController(List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICoreTechDetailEntryCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICoreTechDetailEntryCellView>();
            // The arguments must hold two boxed ints in the order id, then value; any other type
            // fails the cast.
            _attributeId = (int)_arguments[0];
            _value = (int)_arguments[1];
            _view.DesLabel.text = StringConfig.CoreAttributeNameDic[(Enum.CORE_ATTRIBUTE_TYPE)_attributeId];
            // Integer division drops the remainder: a value of 250 shows as +2%, and anything
            // below 100 shows as +0%.
            _view.ValueLabel.text = $"+{_value / 100}%";
        }
    }
}
