/*
 * Holds the statistics window's widgets: a close button, a title, an info label and a hint label.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIBattleStatistics
{
    public class UIBattleStatisticsView : UIBaseView
    {
        public UIButton CloseButton;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI InfoLabel;
        public TextMeshProUGUI DesLabel;

        /// <summary>
        /// Only the fixed title and hint are set here, and the info text is left to the controller.
        /// </summary>
        public override void InitView()
        {
            base.InitView();
            TitleLabel.text = "战斗统计";
            DesLabel.text = "点击空白处关闭";
        }

        /// <summary>
        /// Replaces the whole info text with the given string.
        /// </summary>
        public void SetInfo(string value)
        {
            InfoLabel.text = value;
        }
    }
}
