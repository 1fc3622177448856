/*
 * Exposes a progress bar and a text label that a view uses to show experience.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UI;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondExpPanelView : UIBaseView
    {
        public UIProgress ExpBar;
        public TextMeshProUGUI ExpLabel;
    }
}
