/*
 * Holds the widgets of the collection window: a mask and a close button, title and hint texts, a
 * content container and three tab buttons.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UICollection
{
    public class UICollectionView : UIBaseView
    {
        public UIButton MaskBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DesText;
        public Transform ContentRoot;
        public UILabelButton CollectionBtn;
        public UILabelButton AchievementBtn;
        public UILabelButton GalleryBtn;

        /// <summary>
        /// Sets the fixed Chinese title, the close hint and the captions of the three tabs
        /// (collectibles, achievements and gallery).
        /// </summary>
        public override void InitView()
        {
            TitleText.text = "收藏";
            DesText.text = "点击空白处关闭";
            CollectionBtn.SetString("收集品");
            AchievementBtn.SetString("成就");
            GalleryBtn.SetString("图鉴");
        }
    }
}
