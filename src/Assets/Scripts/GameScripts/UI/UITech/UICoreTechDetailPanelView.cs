/*
 * Holds the level label and the two containers that the detail panel fills with entry cells and
 * skill cells.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechDetailPanelView : UIWidgetView
    {
        public TextMeshProUGUI LevelLabel;
        public RectTransform CoreEntryRoot;
        public RectTransform CoreSkillRoot;
    }
}
