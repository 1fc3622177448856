/*
 * Holds the merge panel's two buttons, two decoration transforms and four equipment slot nodes,
 * and sets the button captions when initialized.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
namespace GameScripts.UI.UIBag
{
    public class UIBagEquipCompositePanelView : UIWidgetView
    {
        public UILabelButton AutoBtn;
        public UILabelButton CompositeBtn;
        public RectTransform Des2;
        public RectTransform Des3;
        public RectTransform Equip1Node;
        public RectTransform Equip2Node;
        public RectTransform Equip3Node;
        public RectTransform Equip4Node;

        public override void InitView()
        {
            base.InitView();

            AutoBtn.SetString("一键选择");
            CompositeBtn.SetString("合成");
        }

        /// <summary>
        /// Maps slot numbers 1 to 4 to their nodes, and any other number, including 0, returns
        /// null, so callers pass 1-based slots.
        /// </summary>
        public RectTransform GetEquipNode(int slot)
        {
            switch (slot)
            {
                case 1:
                    return Equip1Node;
                case 2:
                    return Equip2Node;
                case 3:
                    return Equip3Node;
                case 4:
                    return Equip4Node;
                default:
                    return null;
            }
        }
    }
}
