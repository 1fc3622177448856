/*
 * Reward popup view: InitView writes fixed title and tap-outside-to-close hint text, and the view
 * exposes the close button and the Transform where reward items go.
 */
using TMPro;
using UnityEngine;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UICommonRewardView : UIBaseView
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;
        public UIButton CloseBtn;

        public Transform RewardRoot;


        public override void InitView()
        {
            TitleLabel.text = "恭喜获得";
            DesLabel.text = "点击空白处关闭";
        }
    }
}
