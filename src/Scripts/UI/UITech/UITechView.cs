/*
 * Tech screen view that only holds widget references. They cover a close button, core and tower
 * tech point items, upgrade and detail buttons, and a core/tower toggle pair with a control node
 * for each. It also holds tower browsing controls: an icon, left and right buttons, and a name
 * label.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITechView : UIBaseView
    {
        public Transform ContentRoot;

        public UIButton CloseBtn;

        public UITechItemView CoreTechPointItem;
        public UITechItemView TowerTechPointItem;

        public UIButton UpgradeBtn;
        public UIButton DetailBtn;

        public UITechToggleBtn CoreTechBtn; 
        public UITechToggleBtn TowerTechBtn;
        
        public RectTransform CoreControlNode;
        public TextMeshProUGUI CoreTechLevelLabel;//核心科技等级
        
        public RectTransform TowerControlNode;
        
        public UIImage TowerIcon;
        public UIButton TowerLeftBtn;
        public UIButton TowerRightBtn;
        public TextMeshProUGUI TowerNameLabel;
    }
}
