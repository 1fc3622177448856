/*
 * Resource bar view whose only member is a root Transform.
 */
using UnityEngine;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UIResourceBarView : UIBaseView
    {
        public Transform root;
    }
}
