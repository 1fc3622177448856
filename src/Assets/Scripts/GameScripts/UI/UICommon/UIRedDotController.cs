/*
 * Widget controller for the red dot marker; it only names the UIRedDot prefab to load and adds no
 * behavior of its own.
 */
using System.Collections.Generic;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UIRedDotController : UIWidgetController
    {
        public UIRedDotController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            _prefabPath = "UIRedDot";
        }

    }
}
