/*
 * Holds the treasure hunt screen's widgets: resource bar and player anchors, a close button, two
 * hunt buttons with their cost containers, a count label and a row of dot images. InitView sets
 * the fixed texts.
 */
using cfg;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITreasure
{
    public class UITreasureHuntView : UIBaseView
    {
        public Transform ResourceBarNode;
        public Transform PlayerNode;
        public UIButton CloseBtn;
        public UILabelButton HuntBtn1;
        public UILabelButton HuntBtn2;
        public RectTransform CostRoot1;
        public RectTransform CostRoot2;
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI Countlabel;
        public UIImage[] Dots;


        public override void InitView()
        {
            base.InitView();
            // The description label and the first hunt button get fixed text when the view is set
            // up.
            DesLabel.text = "今日钻石探索次数";
            HuntBtn1.SetString("超能探索");
        }
    }
}
