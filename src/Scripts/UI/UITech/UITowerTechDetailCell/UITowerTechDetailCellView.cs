/*
 * View for a tower tech detail card: icon, total level label and the container for stat rows.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailCellView : UIBaseView
    {
        public UIImage IconImage;
        public TextMeshProUGUI LevelLabel;
        public RectTransform EntryRoot;
    }
}
