/*
 * Holds the gift-code window's scene references; InitView runs the base setup, then fills the
 * title and the confirm button caption.
 */
using TMPro;
using UnityEngine;

namespace UI.UISetting
{
    public class UIGiftView : UIBaseView
    {
        public Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleLabel;
        public TMP_InputField InputField;
        public UILabelButton ConfirmBtn;

        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "兑 换 码";
            ConfirmBtn.SetString("确认");
        }
    }
}
