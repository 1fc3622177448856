/*
 * Holds the widgets of a bond upgrade panel: two attribute labels, plus a consume container and
 * its label.
 */
using cfg;
using GameScripts.UI.UIItem;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondUpgradePanelView : UIBaseView
    {
        public TextMeshProUGUI AttributeLabel1;
        public TextMeshProUGUI AttributeLabel2;
        public RectTransform ConsumeRoot;
        public TextMeshProUGUI ConsumeLabel;
    }
}
