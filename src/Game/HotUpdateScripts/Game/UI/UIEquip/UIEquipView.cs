/*
 * Draws an equipment icon cell. SetEquipId reads equipment config for the quality background, and
 * item config, keyed by the equipment item type and the same id, for the icon sprite. The level is
 * written into the count label, and the red dot is shown or hidden by activating its object.
 */
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameFunc;
using GameScripts.UI.UICommon;
using UI;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace GameScripts.UI.UIEquip
{
    public class UIEquipView : UIWidgetView
    {
        public UIImage Bg;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI CountLabel;
        public UIButton ItemBtn;
        public UIImage IconImg;
        public UIImage RedDotImg;

        public void SetQuality(int quality)
        {
            Bg.SpriteName = CommonFunc.GetIconBg(quality);
        }

        public void SetName(string name)
        {
            NameLabel.text = name;
        }

        public void SetIcon(string iconName)
        {
            IconImg.SpriteName = iconName;
        }

        public void SetEquipId(int equipId)
        {
            var configEquip = GameBase.Locator.ConfigManager.GetEquip(equipId);
            SetQuality(configEquip.Quality);
            var configItem = GameBase.Locator.ConfigManager.GetItem((int)ITEM_TYPE.Equip, equipId);
            SetIcon(configItem.Icon);
        }

        public void SetLevel(int level)
        {
            CountLabel.text = level.ToString();
        }

        public void SetRedDot(bool val)
        {
            RedDotImg.gameObject.SetActive(val);
        }
    }
}
