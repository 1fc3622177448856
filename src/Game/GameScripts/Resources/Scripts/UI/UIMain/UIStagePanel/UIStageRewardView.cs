/*
 * Shows one stage reward row. SetIndex fills in its number and condition text. SetState sets the
 * button sprite, background sprite, button text and text colour from a task state.
 */
using GameScripts;
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIStageRewardView : UIBaseView
    {
        public TextMeshProUGUI IndexLabel;
        public TextMeshProUGUI DesLabel;
        public UILabelButton Btn;
        public UIImage Bg;

        /// <summary>
        /// Each case sets all four visuals together. A state other than the three handled here
        /// leaves the row unchanged.
        /// </summary>
        public void SetState(GameScripts.Enum.TASK_STATE state)
        {
            switch (state)
            {
                case GameScripts.Enum.TASK_STATE.Unfinished:
                    Btn.SetSprite("main_anniu02");
                    Bg.SpriteName = "guanqiarenwu01";
                    Btn.SetString("未完成");
                    Btn.text.color = GameUtils.HexToColor("#53E9EB");
                    break;
                case GameScripts.Enum.TASK_STATE.Finished:
                    Btn.SetSprite("main_anniu01");
                    Bg.SpriteName = "guanqiarenwu02";
                    Btn.SetString("可领取");
                    Btn.text.color = GameUtils.HexToColor("#0F9D9D");
                    break;
                case GameScripts.Enum.TASK_STATE.Received:
                    Btn.SetSprite("main_anniu03");
                    Bg.SpriteName = "guanqiarenwu03";
                    Btn.SetString("已领取");
                    Btn.text.color = GameUtils.HexToColor("#0F9D9D");
                    break;
            }
        }

        public void SetIndex(int index)
        {
            // This default also covers any index outside 1 to 3, so such a row reads like row 1
            // while still showing its own number.
            var str = "通关关卡";
            switch (index)
            {
                case 1:
                    str = "通关关卡";
                    break;
                case 2:
                    str = "血量高于50%通关";
                    break;
                case 3:
                    str = "血量100%通关";
                    break;
            }

            IndexLabel.text = index.ToString();
            DesLabel.text = str;
        }
    }
}
