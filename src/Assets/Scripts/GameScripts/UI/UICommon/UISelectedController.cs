/*
 * Widget controller for the selection marker; it only names the UISelected prefab to load and adds
 * no behavior of its own.
 */
using System.Collections.Generic;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UISelectedController : UIWidgetController
    {
        public UISelectedController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            _prefabPath = "UISelected";
        }

    }
}
