/*
 * Empty view base for widgets such as the build tower cell.
 */
using UnityEngine;

namespace UI
{
    public class UIWidgetView:UIBaseView
    {

    }
}
