/*
 * View for the tower detail panel, exposing only the container that holds tower cells.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITowerDetailPanelView : UIBaseView
    {
        public RectTransform ContentRoot;
    }
}
