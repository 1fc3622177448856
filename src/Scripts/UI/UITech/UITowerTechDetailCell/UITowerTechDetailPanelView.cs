/*
 * Panel view exposing only the container under which tower tech detail cells are placed.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailPanelView : UIWidgetView
    {
        public RectTransform ContentRoot;
    }
}
