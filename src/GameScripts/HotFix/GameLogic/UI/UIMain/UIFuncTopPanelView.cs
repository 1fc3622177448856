/*
 * Top function panel view whose InitView only sets the captions of the shop, sign-in, treasure,
 * endless-mode and ad-watch buttons.
 */
using UI;
using UnityEngine.UI;

namespace GameScripts.UI.UIMain
{
    public class UIFuncTopPanelView : UIBaseView
    {
        public UILabelButton ShopBtn;
        public UILabelButton DaySignBtn;
        public UILabelButton TreasureBtn;
        public UILabelButton EndlessBtn;
        public UILabelButton AdWatchBtn;

        public override void InitView()
        {
            ShopBtn.SetString("商店");
            DaySignBtn.SetString("签到");
            TreasureBtn.SetString("寻宝");
            EndlessBtn.SetString("无尽模式");
            AdWatchBtn.SetString("观影");
        }
    }
}
