/*
 * View for an energy purchase window: InitView writes fixed title, info and close-hint text into
 * three labels. Callers then fill in the variable parts through the two setters, which set the
 * purchase count text and the name of the icon image's sprite.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIEnergyPurchaseView : UIBaseView
    {
        public UIButton CloseButton;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI InfoLabel;
        public TextMeshProUGUI CountLabel;
        public Transform IconRoot;
        public UIImage IconImg;
        public UILabelButton PurchaseBtn;

        public override void InitView()
        {
            TitleLabel.text = "电能购买";
            InfoLabel.text = "使用晶石购买电能";
            DesLabel.text = "点击空白处关闭";
        }

        public void SetPurchaseCount(string value)
        {
            CountLabel.text = value;
        }

        public void SetDiamondIcon(string iconPath)
        {
            IconImg.SpriteName = iconPath;
        }
    }
}
