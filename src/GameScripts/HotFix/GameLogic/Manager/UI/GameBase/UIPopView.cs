/*
 * Pop-up view holding content root, mask, close button and title. InitView sets the fixed hint
 * text in DesLabel.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIPopView:UIBaseView
    {
        public Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;

        public override void InitView()
        {
            base.InitView();
            DesLabel.text = "点击空白处关闭";
        }
    }
}
