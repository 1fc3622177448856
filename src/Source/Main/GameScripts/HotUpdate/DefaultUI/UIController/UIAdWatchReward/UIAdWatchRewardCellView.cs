/*
 * Scene references for one reward row: background, watch button, icon slot and count text.
 */
using TMPro;

namespace UI.UIAdWatchReward
{
    public class UIAdWatchRewardCellView : UIWidgetView
    {
        public UIImage CardBg;
        public UILabelButton WatchBtn;
        public UnityEngine.Transform IconRoot;
        public TextMeshProUGUI CountLabel;
    }
}
