/*
 * Holds references for the shop window; InitView runs the base setup, then sets the title, the
 * daily-refresh note and the ad-refresh caption, and leaves the refresh count label untouched.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIShopView : UIBaseView
    {
        public Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI RefreshCountLabel;
        public UILabelButton AdvRefreshBtn;

        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "商  店";
            DesLabel.text = "商店每日凌晨0:00刷新";
            AdvRefreshBtn.SetString("广告刷新");
        }
    }
}
