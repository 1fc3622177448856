/*
 * Holds references for the core tech panel and sets the content list's bottom padding from the
 * scroll view's height.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UITech
{
    public class UICoreTechPanelView : UIWidgetView
    {
        public RectTransform ContentRoot;
        public RectTransform DesImgTrans;
        public ScrollRect ScrollRect;
        public void InitContentPadding()
        {
            var scrollRectTrans = ScrollRect.GetComponent<RectTransform>();
            var verticalLayoutGroup = ContentRoot.GetComponent<VerticalLayoutGroup>();
            // Integer math applies: a view 900.4 high gives ceil 901, then 901/2 = 450, then 450 -
            // 176 = 274.
            verticalLayoutGroup.padding.bottom = Mathf.CeilToInt(scrollRectTrans.rect.height) / 2 - 176;
        }
    }
}
