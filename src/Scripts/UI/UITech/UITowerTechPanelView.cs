/*
 * Tower tech panel view exposing only a content container Transform.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITowerTechPanelView : UIWidgetView
    {
        public Transform ContentRoot;
    }
}
