/*
 * Holds the refine popup's anchors for icon, rows and cost. On init it sets the refine button
 * caption and an intro text explaining that locking rows raises the refine cost.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace GameScripts.UI.UIEquip
{
    public class UIEquipRefineView : UIBaseView
    {
        public RectTransform EquipRoot;

        public RectTransform EntryRoot;
        public RectTransform NewEntryRoot;

        public RectTransform CostRoot;
        public UILabelButton RefineBtn;
        public TextMeshProUGUI IntroLabel;

        public override void InitView()
        {
            base.InitView();
            
            RefineBtn.SetString("洗 炼");
            IntroLabel.text = "点击词条可以对词条进行锁定，锁定词条会增加洗炼消耗";
        }
    }
}
