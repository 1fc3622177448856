/*
 * Daily task popup view: InitView writes fixed title and tap-outside-to-close hint text, and the
 * view exposes mask and close buttons plus a content root Transform.
 */
using TMPro;
using UnityEngine;
using UI;

namespace GameScripts.UI.UIDailyTask
{
    public class UIDailyTaskView : UIBaseView
    {
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DesText;

        public Transform ContentRoot;


        public override void InitView()
        {
            TitleText.text = "每日任务";
            DesText.text = "点击空白处关闭";
        }
    }
}
