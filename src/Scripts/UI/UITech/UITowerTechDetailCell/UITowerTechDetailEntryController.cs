/*
 * Controller for one stat row that loads the UITowerTechDetailEntry prefab and writes its two
 * string arguments into the description and value labels.
 */
using System.Collections.Generic;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailEntryController : UIWidgetController
    {
        private UITowerTechDetailEntryView _view;

        public UITowerTechDetailEntryController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerTechDetailEntry";
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UITowerTechDetailEntryView>();
            // Arguments come in the order name, then value; a non-string argument makes the cast
            // throw.
            _view.DesLabel.text = (string)_arguments[0];
            _view.ValueLabel.text = (string)_arguments[1];
        }
    }
}
