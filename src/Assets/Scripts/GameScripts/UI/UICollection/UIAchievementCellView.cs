/*
 * Cell view for one achievement: it switches the icon, background tint and status label between a
 * locked and an unlocked look, while SetQuality picks the background sprite by quality on its own.
 */
using GameScripts.GameFunc;
using GameScripts.UI.UICommon;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YooAsset;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UIAchievementCellView : UIWidgetView
    {
        public UIImage IconBg;
        public UIImage Icon;
        public TextMeshProUGUI DesText;
        public TextMeshProUGUI ValueText;
        public TextMeshProUGUI ActiveText;
        public TextMeshProUGUI AchievementNameText;

        /// <summary>
        /// Locked cells get a grayed background, a single-space label and the fixed sprite
        /// sc_suo_01; only unlocked cells ask CollectionFunc for the icon of their achievement
        /// type.
        /// </summary>
        public void SetDisplay(bool isUnlock, int achievementType)
        {
            IconBg.IsGray = !isUnlock;
            ActiveText.text = isUnlock ? "已解锁" : " ";
            Icon.SpriteName = isUnlock ? CollectionFunc.GetAchievementIcon(achievementType) : "sc_suo_01";
        }

        public void SetQuality(int quality)
        {
            IconBg.SpriteName = CommonFunc.GetIconBg(quality);
        }
    }
}
