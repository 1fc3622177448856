/*
 * View of the ad-reward window; InitView fills the title and a description saying ads give rewards
 * and the watch record resets daily at midnight.
 */
using TMPro;

namespace UI.UIAdWatchReward
{
    public class UIAdWatchRewardView : UIBaseView
    {
        public UnityEngine.Transform ContentRoot;
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;

        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "观 影";
            DesLabel.text = "观看广告获得奖励\n观影记录每日凌晨0:00刷新";
        }
    }
}
