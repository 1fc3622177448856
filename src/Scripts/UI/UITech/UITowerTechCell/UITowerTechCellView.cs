/*
 * Tower tech cell view that toggles a selection marker and sets description and level text. It
 * grays its line, description and icon backgrounds when the tech is not upgraded, and it plays or
 * hides an upgrade animation.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITowerTechCellView : UIWidgetView
    {
        public UIImage LineImg;
        public UIImage DesBg;
        public UIImage IconBg;

        public GameObject SelectedObj;

        public Animator IconBgAni;
        
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI LevelLabel;

        /// <summary>
        /// 设置选择状态
        /// </summary>
        /// <param name="isSelected"></param>
        public void SetSelected(bool isSelected)
        {
            SelectedObj.SetActive(isSelected);
        }

        /// <summary>
        /// 设置升级状态
        /// </summary>
        /// <param name="isUpgraded"></param>
        public void SetUpgraded(bool isUpgraded)
        {
            // Gray is the inverse of upgraded: false grays all three images, true restores them.
            LineImg.IsGray = !isUpgraded;
            DesBg.IsGray = !isUpgraded;
            IconBg.IsGray = !isUpgraded;
        }

        public void SetDes(string des)
        {
            DesLabel.text = des;
        }

        public void SetLevel(string level)
        {
            LevelLabel.text = level;
        }

        public void PlayUpgradeAni()
        {
            // The animator's object is activated first so the state can play, and Play restarts it
            // from normalized time 0 on layer 0.
            IconBgAni.gameObject.SetActive(true);
            IconBgAni.Play("TowerTechUpgrade3Anianim", 0, 0f);
        }

        public void OnUnload()
        {
            // Hides the animation object again so it is inactive until the next PlayUpgradeAni.
            IconBgAni.gameObject.SetActive(false);
        }
    }
}
