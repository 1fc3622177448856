/*
 * Shop cell widget references, plus formatting for the discount text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIShopCellView : UIWidgetView
    {
        public UIImage CardBg;
        public TextMeshProUGUI DiscountLabel;
        public UILabelButton BuyBtn;
        public UIImage Icon;
        public Transform IconRoot;

        public void SetDiscount(int discount)
        {
            // Integer division: 8050 gives 8050/100 = 80, then 100 - 80 = 20, shown as "-20%".
            DiscountLabel.text = $"-{100 - discount / 100}%";
        }
    }
}
