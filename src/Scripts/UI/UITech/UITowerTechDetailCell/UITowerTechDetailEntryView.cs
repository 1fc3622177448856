/*
 * A row of two text labels, a description and a value. SetContent replaces both on each call, and
 * an empty description leaves only the value showing.
 */
using TMPro;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailEntryView : UIBaseView
    {
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI ValueLabel;

        /// <summary>
        /// 设置文字内容
        /// </summary>
        /// <param name="des"></param>
        /// <param name="val"></param>
        public void SetContent(string des, string val)
        {
            DesLabel.text = des;
            ValueLabel.text = val;
        }
    }
}
