/*
 * Holds references to the daily login window's widgets. InitView fills the title and hint labels
 * with fixed strings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UIDailyLoginView : UIBaseView
    {
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DesText;

        public Transform ContentRoot;
        public Transform BoxRoot;
        public UIProgress CumulativeBar;


        /// <summary>
        /// The texts are literal strings here, not read from config.
        /// </summary>
        public override void InitView()
        {
            TitleText.text = "每日登陆";
            DesText.text = "点击空白处关闭";
        }
    }
}
