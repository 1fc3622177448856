/*
 * Holds the tower info panel's image, stat labels, buttons, six equipment slot nodes and menu
 * root. It also offers setters that write values into them behind fixed label prefixes.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
namespace GameScripts.UI.UIBag
{
    public class UIBagTowerInfoPanelView : UIWidgetView
    {
        public UIImage TowerImg;
        public TextMeshProUGUI LvLabel;
        public TextMeshProUGUI HpLabel;
        public TextMeshProUGUI AttackLabel;
        public TextMeshProUGUI RangeLabel;
        public UIButton LeftBtn;
        public UIButton RightBtn;
        public UILabelButton EquipBtn;
        public RectTransform Equip1Node;
        public RectTransform Equip2Node;
        public RectTransform Equip3Node;
        public RectTransform Equip4Node;
        public RectTransform Equip5Node;
        public RectTransform Equip6Node;
        public RectTransform MenuCellRoot;

        /// <summary>
        /// Maps types 1 to 6 to their equipment nodes, and anything else returns null.
        /// </summary>
        public RectTransform GetEquipNode(int type)
        {
            switch (type)
            {
                case 1:
                    return Equip1Node;
                case 2:
                    return Equip2Node;
                case 3:
                    return Equip3Node;
                case 4:
                    return Equip4Node;
                case 5:
                    return Equip5Node;
                case 6:
                    return Equip6Node;
                default:
                    return null;
            }
        }

        public void SetTowerImg(string spriteName)
        {
            TowerImg.SpriteName = spriteName;
        }

        public void SetLv(int lv)
        {
            // Each stat setter overwrites its label with a fixed prefix and the value, so a level
            // of 3 shows the prefix followed by 3.
            LvLabel.text = string.Format("等级: {0}", lv);
        }

        public void SetHp(int hp)
        {
            HpLabel.text = string.Format("生命: {0}", hp);
        }

        public void SetAttack(int attack)
        {
            AttackLabel.text = string.Format("攻击: {0}", attack);
        }

        public void SetRange(float range)
        {
            // The float uses the current culture and default formatting, so 2.5 may appear as 2.5
            // or 2,5.
            RangeLabel.text = string.Format("范围: {0}", range);
        }
    }
}
