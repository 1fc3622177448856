/*
 * Holds the bond upgrade screen's name and description labels, its item and panel containers, and
 * its confirm button.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondUpgradeView : UIBaseView
    {
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DesLabel;
        public RectTransform ItemRoot;
        public RectTransform PanelRoot;
        public UILabelButton ConfirmBtn;
    }
}
