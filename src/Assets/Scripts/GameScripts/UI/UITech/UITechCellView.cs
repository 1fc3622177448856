/*
 * Renders one tech cell: line and chip images, description, build-count text and a short upgrade
 * animation. SetState takes one of four states. The line uses the unlocked sprite for CanUpgrade
 * and Upgraded. Unless the state is Upgraded, the description background, chip background and icon
 * are grayed, and the background and icon are tinted with the lock color.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UITech
{
    public class UITechCellView : UIWidgetView
    {
        public UIImage ChipBg;
        public UIImage ChipIcon;
        public UIImage DesBg;
        public UIImage LineImg;
        
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI BuildCountLabel;
        public GameObject LineAniObj;
        public GameObject ChipAniObj;
        
        private State _state;
        private string GetLineImg(bool isUnlock)
        {
            // Picks between the unlocked and locked line sprite names.
            return isUnlock ? "dby_sj02" : "dby_sj01";
        }

        public void SetLineActive(bool isActive)
        {
            LineImg.gameObject.SetActive(isActive);
        }
        public void SetState(State state)
        {
            _state = state;
            LineImg.SpriteName = GetLineImg(state == State.CanUpgrade || state == State.Upgraded);
            var isProgress = state == State.Upgraded;
            DesBg.IsGray = !isProgress;
            ChipBg.IsGray = !isProgress;
            ChipIcon.IsGray = !isProgress;
            DesBg.color = isProgress ? Color.white : _lockColor;
            ChipIcon.color = isProgress ? Color.white : _lockColor;
        }

        /// <summary>
        /// Half-intensity gray used as the tint for cells that are not upgraded.
        /// </summary>
        private Color _lockColor = new Color(0.5f,0.5f,0.5f);

        public void SetDes(string des)
        {
            DesLabel.text = des;
            var desHeight = DesLabel.preferredHeight;
            // The background keeps its width and takes the text's preferred height plus 30, so 60
            // units of text gives a 90-unit background.
            DesBg.rectTransform.sizeDelta = new Vector2(DesBg.rectTransform.sizeDelta.x, desHeight + 30);
        }

        public void SetIconSprite(string spriteName)
        {
            ChipIcon.SpriteName = spriteName;
        }

        public void PlayUpgradeAni()
        {
            LineAniObj.SetActive(true);
            // The line animation shows at once, the chip animation joins at 0.45 seconds, and both
            // are hidden at 0.9 seconds.
            GameBase.Locator.TimerManager.CreateOnceTimer(0.45f, () =>
            {
                ChipAniObj.SetActive(true);
            });
            GameBase.Locator.TimerManager.CreateOnceTimer(0.9f, () => { LineAniObj.SetActive(false);ChipAniObj.SetActive(false); });
        }

        public void SetBuildCount(int count)
        {
            // A count of zero clears the label instead of showing +0.
            if (count == 0)
            {
                BuildCountLabel.text = "";
            }
            else
            {
                BuildCountLabel.text = $"防御塔可建造数量 +{count}";
            }
        }

        public enum State
        {
            LevelNotReach,
            PreTechNotUpgrade,
            CanUpgrade,
            Upgraded
        }
    }
}
