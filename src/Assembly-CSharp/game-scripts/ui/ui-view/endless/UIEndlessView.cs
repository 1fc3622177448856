/*
 * Main endless-mode screen view. It exposes container RectTransforms for stage progress, battle
 * functions, the countdown, the mask and the endless functions. It also holds start, back and ad
 * buttons and two count labels.
 */
using GameBase;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessView : UIBaseView
    {
        public RectTransform ButtonRoot;
        public RectTransform StageProgressRoot;
        public RectTransform BattleFuncRoot;
        public RectTransform CountDownRoot;
        public RectTransform MaskRoot;
        public RectTransform EndlessFuncRoot;
        public UILabelButton StartBtn;
        public UILabelButton BackBtn;
        public TextMeshProUGUI AdWatchCountLabel;
        public UILabelButton AdWatchBtn;
        public TextMeshProUGUI GameCountLabel;

        /// <summary>
        /// Runs the base setup first, then sets the captions of the start, back and ad buttons; the
        /// count labels keep whatever text they were authored with.
        /// </summary>
        public override void InitView()
        {
            base.InitView();
            StartBtn.SetString("战斗");
            BackBtn.SetString("返回");
            AdWatchBtn.SetString("观看广告开启战斗");
        }
    }
}
