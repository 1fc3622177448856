/*
 * Displays one tower entry in a bag menu: the icon sprite is chosen from the tower id, and a
 * marker object is shown or hidden to mark selection.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIBag
{
    public class UIBagTowerMenuCellView : UIWidgetView
    {
        public UIButton CellBtn;
        public UIImage TowerIcon;
        public UIImage Selected;
        public void SetTowerIcon(int towerId)
        {
            // The sprite name is "T" followed by the id, so tower 12 uses the sprite "T12".
            TowerIcon.SpriteName = "T" + towerId;
        }
        public void SetSelected(bool isSelected)
        {
            Selected.gameObject.SetActive(isSelected);
        }
    }
}
