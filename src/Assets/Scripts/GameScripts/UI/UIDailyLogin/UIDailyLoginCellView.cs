/*
 * View for one daily login day cell whose picked and selected markers are set by two methods,
 * neither of which leaves both markers showing at once.
 */
using cfg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;
using UI;

namespace GameScripts.UI.UIDailyLogin
{
    public class UIDailyLoginCellView : UIWidgetView
    {
        public Transform ItemRoot;
        public Transform PickedSign;
        public Transform SelectedSign;
        public TextMeshProUGUI DayText;
        public UIButton Button;

        public void SetDayText(string text)
        {
            DayText.text = text;
        }

        /// <summary>
        /// Resets the cell to unpicked: the picked marker is hidden and the selected marker shows
        /// only when the cell is today's.
        /// </summary>
        public void SetEnablePick(bool isToday)
        {
            PickedSign.gameObject.SetActive(false);
            SelectedSign.gameObject.SetActive(isToday);
        }

        /// <summary>
        /// Marks the day as claimed and hides the selected marker, so a claimed day never also
        /// looks selected.
        /// </summary>
        public void SetPicked()
        {
            PickedSign.gameObject.SetActive(true);
            SelectedSign.gameObject.SetActive(false);
        }

    }
}
