/*
 * View for a cumulative login reward box: it labels the box with its day count, toggles an enable
 * marker and grays the image once the reward is picked.
 */
using TMPro;
using UnityEngine;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UICumulativeBoxView : UIWidgetView
    {
        public TextMeshProUGUI ValueText;
        public Transform EnableImg;
        public UIImage Img;
        public UIButton Button;
        public void SetValue(int value)
        {
            // The label is the cumulative-days text with the value inserted, e.g. 累计7天 for 7.
            ValueText.text = $"累计{value}天";
        }

        public void SetEnable(bool isEnable)
        {
            EnableImg.gameObject.SetActive(isEnable);
        }

        public void SetPicked(bool isPick)
        {
            Img.IsGray = isPick;
        }
    }
}
