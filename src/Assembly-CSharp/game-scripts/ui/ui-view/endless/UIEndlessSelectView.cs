/*
 * Endless-mode selection view holding a cell container and an ad button; InitView runs the base
 * setup, then sets the button's caption and leaves it ungrayed.
 */
using GameBase;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessSelectView : UIBaseView
    {
        public RectTransform CellRoot;
        public UILabelButton AdWatchBtn;

        public override void InitView()
        {
            base.InitView();
            AdWatchBtn.SetString("观看广告刷新词条");
            AdWatchBtn.SetGray(false);
        }
    }
}
