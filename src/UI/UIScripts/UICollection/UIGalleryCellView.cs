/*
 * Shows one gallery entry in one of two states. SetLock greys the background and hides the details
 * behind a lock sprite and "???" placeholders. SetGalleryId shows the monster for a gallery config
 * entry: its sprite, kill count, name and damage bonus.
 */
using cfg;
using GameScripts;
using GameScripts.GameFunc;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UICollection
{
    public class UIGalleryCellView : UIWidgetView
    {
        public UIImage IconBg;
        public UIImage MonsterImg;
        public TextMeshProUGUI DesText;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI ValueText;

        public void SetLock()
        {
            IconBg.IsGray = true;
            MonsterImg.SpriteName = "sc_suo_01";
            // The image is resized to the lock sprite, which can differ in size from the monster
            // sprites.
            MonsterImg.SetNativeSize();
            DesText.text = "???";
            NameText.text = "???";
            ValueText.text = "???";
        }

        public void SetGalleryId(int galleryId)
        {
            // The gray flag is cleared because the same cell may have been locked before.
            IconBg.IsGray = false;
            var galleryData = GameBase.Locator.ConfigManager.GetGallery(galleryId);
            MonsterImg.SpriteName = MonsterFunc.GetMonsterSprite(galleryData.MonsterId);
            MonsterImg.SetNativeSize();
            var monsterData = GameBase.Locator.ConfigManager.GetMonster(galleryData.MonsterId);
            if (monsterData == null)
            {
                Debug.LogError("缺少怪物数据 " + galleryData.MonsterId);
                // On this early return the sprite is already updated, but the three texts keep
                // their old values, such as the "???" set by SetLock.
                return;
            }
            DesText.text = $"累计击杀 {galleryData.KillCount} 只 {monsterData.Name}";
            NameText.text = galleryData.Name;
            // Uses TextMeshPro rich text so only the bonus is drawn in a fixed color, for example
            // "+5" when ExtraDamage is 5.
            ValueText.text = $"对此怪物增伤  {"<color=#929a5e>"}+{galleryData.ExtraDamage}</color>";
        }
    }
}
