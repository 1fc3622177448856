/*
 * Holds the stage panel's widget references and sets the stage title. On init it numbers the
 * reward rows.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
namespace UI
{
    public class UIStagePanelView : UIBaseView
    {
        public TextMeshProUGUI StageLabel;
        public UILabelButton StartButton;
        public UILabelButton SweepButton;
        public UIButton RightButton;
        public UIButton LeftButton;
        public RectTransform StarRoot;
        public List<UIStageRewardView> RewardList;
        public UIImage[] StarImgList;
        public GameObject LeftRedDot;
        public GameObject RightRedDot;

        public override void InitView()
        {
            // Assumes RewardList has at least three entries, numbered 1 to 3 to match the cases
            // UIStageRewardView.SetIndex handles.
            for (int i = 0; i < 3; i++)
            {
                RewardList[i].SetIndex(i + 1);
            }
        }

        public void SetStageName(string name)
        {
            StageLabel.text = name;
        }
    }
}
