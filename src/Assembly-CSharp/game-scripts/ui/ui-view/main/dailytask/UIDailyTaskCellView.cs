/*
 * Daily-task cell view. SetInfoText sets the task text. Three setters switch the operation button
 * between the claimable, claimed and incomplete states, each changing its sprite and caption
 * together.
 */
using DG.Tweening;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIDailyTask
{
    public class UIDailyTaskCellView : UIWidgetView
    {
        public UILabelButton OperationBtn;
        public TextMeshProUGUI InfoText;
        public Transform RewardRoot;

        public void SetInfoText(string text)
        {
            InfoText.text = text;
        }

        public void SetBtnEnablePick()
        {
            OperationBtn.SetSprite("rw_an_01");
            OperationBtn.SetString("领取");
        }

        public void SetBtnPicked()
        {
            OperationBtn.SetSprite("rw_an_02");
            OperationBtn.SetString("已领取");
        }

        public void SetBtnUnable()
        {
            OperationBtn.SetSprite("rw_an_03");
            OperationBtn.SetString("未完成");
        }
    }
}
