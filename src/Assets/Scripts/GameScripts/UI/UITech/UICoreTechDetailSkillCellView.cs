/*
 * Holds the icon and the description label for one skill row of the detail panel.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailSkillCellView : UIBaseView
    {
        public UIImage Icon;
        public TextMeshProUGUI DesLabel;
    }
}
