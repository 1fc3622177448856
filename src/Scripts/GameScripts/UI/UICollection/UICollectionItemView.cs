/*
 * Widgets of one collection entry: name and description labels, icon, background image and a
 * button.
 */
using GameScripts;
using TMPro;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UICollectionItemView : UIWidgetView
    {
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DesLabel;
        public UIImage IconImg;
        public UIImage BgImg;
        public UIButton Btn;
    }
}
