/*
 * Thin view over one UILabelButton that passes text, sprite and click handler straight through, so
 * the controller only talks to this view.
 */
using GameScripts.UI.UIItem;
using TMPro;
using UnityEngine;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UICostValueItemView : UIBaseView
    {
        public UILabelButton _labelButton;
        public void SetText(string text)
        {
            _labelButton.SetString(text);
        }

        public void SetSprite(string spriteName)
        {
            _labelButton.SetSprite(spriteName);
        }

        public void SetButtonClick(UnityEngine.Events.UnityAction action)
        {
            _labelButton.SetClick(action);
        }
    }
}
