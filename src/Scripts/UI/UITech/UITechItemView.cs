/*
 * Shows a value item's name and owned count. SetItemId reads the name from the "Noraml" item
 * config and then fills the count. UITechController calls UpdateCount again on item update events
 * to re-read the count.
 */
using TMPro;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITechItemView : UIBaseView
    {
        public UIImage IconImg;
        public TextMeshProUGUI Label;
        public TextMeshProUGUI NameLabel;

        /// <summary>
        /// 根据道具类型设置UI基础数据
        /// </summary>
        /// <param name="itemId"></param>
        public void SetItemId(int itemId)
        {
            var item = GameBase.Locator.ConfigManager.GetItem((int)GameScripts.Enum.ITEM_TYPE.Noraml, itemId);
            NameLabel.text = item.Name;
            UpdateCount(itemId);
        }

        /// <summary>
        /// 更新相关的数值
        /// </summary>
        /// <param name="itemId"></param>
        public void UpdateCount(int itemId)
        {
            Label.text = GameBase.Locator.DataManager.GetItemValueCount(itemId).ToString();
        }
    }
}
