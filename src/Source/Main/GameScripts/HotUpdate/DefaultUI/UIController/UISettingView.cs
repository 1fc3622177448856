/*
 * Holds references for the settings window, including the gift-code button and audio scrollbar;
 * InitView runs the base setup, then sets the title, volume caption and gift button text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI.UISetting
{
    public class UISettingView : UIBaseView
    {
        public Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleLabel;
        public UILabelButton GiftBtn;
        public Scrollbar AudioBar;
        public TextMeshProUGUI AudioDesLabel;
        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "设  置";
            AudioDesLabel.text = "音量";
            GiftBtn.SetString("兑换码");
        }
    }
}
