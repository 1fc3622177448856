/*
 * View for the tech detail panel. On initialization it runs the base setup first, then gives its
 * three menu buttons fixed captions.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITechDetailView : UIBaseView
    {
        public RectTransform PanelRoot;

        public UILabelButton TowerMenu;
        public UILabelButton CoreMenu;
        public UILabelButton TowerTechMenu;
        
        public override void InitView()
        {
            base.InitView();
            
            TowerMenu.SetString("塔属性");
            CoreMenu.SetString("基地属性");
            TowerTechMenu.SetString("科技属性");
        }
    }
}
