/*
 * View for an item icon widget. SetItemId looks up the item config and applies name, quality
 * background, icon sprite and type-based icon placement in one call. Count, count visibility and
 * gray state are set separately.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIItem
{
    public class UIItemView : UIWidgetView
    {
        public UIImage Bg;
        public TMPro.TextMeshProUGUI NameLabel;
        public TMPro.TextMeshProUGUI CountLabel;
        public UIButton ItemBtn;
        public UIImage IconImg;
        public GameObject CountBgObj;
    

        public void SetQuality(int quality)
        {
            Bg.SpriteName = GameScripts.GameFunc.CommonFunc.GetIconBg(quality);
        }

        public void SetIcon(string iconName)
        {
            IconImg.SpriteName = iconName;
            // Native size is applied after the sprite is assigned, so the icon takes that sprite's
            // dimensions.
            IconImg.IsNativeSize = true;
        }

        public void SetIconType(int itemType)
        {
            // Equip icons are scaled by 0.5 and moved 3.5 units down. Every other type resets to
            // unit scale and zero offset, so a reused view does not keep the equip layout.
            IconImg.rectTransform.localScale = itemType == (int)GameScripts.Enum.ITEM_TYPE.Equip ? new Vector3(0.5f, 0.5f) : Vector3.one;
            IconImg.rectTransform.anchoredPosition = itemType == (int)GameScripts.Enum.ITEM_TYPE.Equip ? new Vector2(0, -3.5f) : Vector2.zero;
        }
        
        public void SetName(string name)
        {
            NameLabel.text = name;
        }

        public void SetItemId(int type, int itemId)
        {
            var itemConfig = GameBase.Locator.ConfigManager.GetItem(type, itemId);
            SetName(itemConfig.Name);
            SetQuality(itemConfig.Quality);
            SetIcon(itemConfig.Icon);
            SetIconType(itemConfig.Type);
        }


        public void SetCountVisible(bool isVisible)
        {
            CountBgObj.SetActive(isVisible);
        }
        

        public void SetCount(int count)
        {
            CountLabel.text = count.ToString();
        }


        public void SetGray(bool isGray)
        {
            // Gray affects only the icon and background; the labels are unchanged.
            IconImg.IsGray = isGray;
            Bg.IsGray = isGray;
        }
    }
}
