/*
 * Widget controller base that only passes arguments, and optionally an existing GameObject, to
 * UIBaseController.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIWidgetController:UIBaseController
    {
        protected UIWidgetController(List<object> arguments) : base(arguments)
        {
        }

        protected UIWidgetController(GameObject go,List<object> arguments) : base(go,arguments)
        {
        }
    }
}
