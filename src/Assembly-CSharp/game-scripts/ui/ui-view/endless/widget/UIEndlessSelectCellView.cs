/*
 * Selection cell view with a background, a button, an icon, an icon mask and two description
 * texts; SetBg styles it by quality.
 */
using System.Collections.Generic;
using GameBase;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessSelectCellView : UIWidgetView
    {
        public UIImage Bg;
        public UIButton Button;
        public UIImage Icon;
        public UIImage IconMask;
        public TextMeshProUGUI DesText1;
        public TextMeshProUGUI DesText2;

        public void SetBg(int quality)
        {
            // Clamping keeps quality within 3 to 5, so 2 becomes 3 and 7 becomes 5; the background
            // then ranges from wujindi_03 to wujindi_05, and the dictionary lookup below cannot
            // miss.
            quality = Mathf.Clamp(quality, 3, 5);
            Bg.SpriteName = "wujindi_0" + quality.ToString();

            // One hex colour per quality, applied to both description texts; for example, quality
            // 4 tints them FFB0E7.
            Dictionary<int, string> dic = new Dictionary<int, string>
            {
                { 3, "7EF6FF" },
                { 4, "FFB0E7" },
                { 5, "FFEFCE" }
            };
            Color color = GameUtils.HexToColor(dic[quality]);
            DesText1.color = color;
            DesText2.color = color;
        }
    }
}
