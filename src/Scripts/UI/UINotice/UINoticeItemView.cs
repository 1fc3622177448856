/*
 * Notice list item view whose only behaviour is writing a given string into its text label.
 */
using TMPro;
using UI;

namespace GameScripts.UI.UINotice
{
    public class UINoticeItemView : UIBaseView
    {
        public TextMeshProUGUI Label;

        /// <summary>
        /// 设置文本
        /// </summary>
        /// <param name="value"></param>
        public void SetString(string value)
        {
            Label.text = value;
        }
    }
}
