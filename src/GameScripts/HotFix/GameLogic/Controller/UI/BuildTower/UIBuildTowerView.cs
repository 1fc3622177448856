/*
 * View for the build-tower list window. InitView sets the fixed title and the confirm button text
 * after the base hook runs.
 */
using TMPro;
using UI;
using UnityEngine;

namespace UI
{
    public class UIBuildTowerView:UIBaseView
    {
        public Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public UILabelButton ConfirmBtn;

        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI ItemLabel;
        public TextMeshProUGUI LimitLabel;

        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "建造列表";
            ConfirmBtn.SetString("确定");
        }
    }
}
