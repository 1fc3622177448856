/*
 * Only exposes the guide panel's info and tips labels and arrow root.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UIGuidePanelView : UIWidgetView
    {
        public TextMeshProUGUI InfoLabel;
        public TextMeshProUGUI TipsLabel;
        public RectTransform ArrowRoot;
    }
}
