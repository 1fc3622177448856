/*
 * Holds the two labels an entry cell fills: the attribute name and its value.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailEntryCellView : UIBaseView
    {
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI ValueLabel;
    }
}
