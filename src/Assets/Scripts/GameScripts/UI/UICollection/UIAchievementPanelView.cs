/*
 * Achievement panel view whose only member is the ContentRoot Transform.
 */
using UnityEngine;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UIAchievementPanelView : UIWidgetView
    {
        public Transform ContentRoot;
    }
}
