/*
 * Fills the item info popup's labels from item configuration and toggles its Use button.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UIItem
{
    public class UIItemInfoView : UIBaseView
    {
        public Transform ItemNode;
        public TMPro.TextMeshProUGUI NameLabel;
        public TMPro.TextMeshProUGUI CountLabel;
        public TMPro.TextMeshProUGUI DesLabel;
        public UIButton CloseBtn;
        public UILabelButton UseBtn;

        public void InitView()
        {
            base.InitView();
            UseBtn.SetString("使用");
        }
        
        public void SetItemId(int type, int itemId)
        {
            // Name and description come from the config entry for this type and id pair.
            var itemConfig = GameBase.Locator.ConfigManager.GetItem(type, itemId);
            NameLabel.text = itemConfig.Name;
            DesLabel.text = itemConfig.Desc;
        }

        public void SetCount(int count)
        {
            // The count is shown after a fixed text prefix.
            CountLabel.text = $"数量: {count}";
        }

        public void SetFuncDisplay(bool isDisplay)
        {
            // Hides or shows the whole Use button object.
            UseBtn.gameObject.SetActive(isDisplay);
        }
    }
}
