/*
 * Displays one attribute line of equipment: it formats an attribute name with a green bonus value,
 * sizes the row to fit the text, and grays the marker image when the line is not valid.
 */
using UI;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameScripts.Enum;

namespace GameScripts.UI.UIEquip
{
    public class UIEquipEntryView : UIBaseView
    {
        public RectTransform Rect;
        public UIImage SignImg;
        public TextMeshProUGUI ValueLabel;

        public void SetAttribute(int attributeId, int attributeValue)
        {
            string attributeName = StringConfig.AttributeNameDic[(ATTRIBUTE_TYPE)attributeId];
            SetValueStr(string.Format("{0}: <color=#3ebb5a>+{1}</color>", attributeName, attributeValue));
        }

        public void SetValueStr(string val)
        {
            ValueLabel.text = val;
            // Height follows the text but never drops below 30 and the width is kept: a preferred
            // height of 52 gives 52, and 18 gives 30.
            Rect.sizeDelta = new Vector2(Rect.sizeDelta.x, Mathf.Max(30, ValueLabel.preferredHeight));
        }

        public void SetValid(bool isValid)
        {
            SignImg.IsGray = !isValid;
        }

        public void SetStrValueColor(string htmlColor)
        {
            ValueLabel.color = GameUtils.HexToColor(htmlColor);
        }
    }
}
