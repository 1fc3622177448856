/*
 * Tower info panel view with a mask button; SetInfo replaces the whole text of the info label with
 * the given string.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerInfoView : UIBaseView
    {
        public UIButton MaskBtn;
        public TextMeshProUGUI InfoLabel;

        public void SetInfo(string info)
        {
            InfoLabel.text = info;
        }
    }
}
