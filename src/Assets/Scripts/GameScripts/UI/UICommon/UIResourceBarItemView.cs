/*
 * Resource bar item view exposing its label, icon and button; SetText writes the given string to
 * the label and SetImage swaps the icon by sprite name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UIResourceBarItemView : UIBaseView
    {
        public TextMeshProUGUI text;
        public UIImage image;
        public UIButton btn;

        public void SetText(string count)
        {
            text.text = count.ToString();
        }

        public void SetImage(string spriteName)
        {
            image.SpriteName = spriteName;
        }
    }
}
