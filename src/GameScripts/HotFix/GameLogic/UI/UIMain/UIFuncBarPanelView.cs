/*
 * View for the main function bar: a level label, experience progress segments, shortcut buttons
 * and build material labels. SetIsBag swaps the More button's sprite between two icons.
 */
using DG.Tweening;
using GameScripts.Enum;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameScripts.UI.UIMain
{
    public class UIFuncBarPanelView : UIBaseView
    {
        public TMPro.TextMeshProUGUI LevelLabel;
        public GameObject[] ProgressNodes;
        public UIButton TechBtn;
        public UIButton BagBtn;
        public UIButton TaskBtn;
        public UIButton CollectionBtn;
        public UIButton MoreBtn;
        public TMPro.TextMeshProUGUI BuildMatCountLabel;
        public TMPro.TextMeshProUGUI BuildLimitLabel;
        
        public void SetIsBag(bool isBag)
        {
            if (isBag)
            {
                MoreBtn.SetSpriteName("icon_fh");
            }
            else
            {
                MoreBtn.SetSpriteName("icon_gd");
            }
        }

        public void SetExpProgress(float progress)
        {
            for (int i = 0; i < ProgressNodes.Length; i++)
            {
                // Node i lights when (i + 1) / N is at most progress. For example, with 5 nodes
                // and progress 0.5 the thresholds are 0.2, 0.4 and 0.6, so nodes 0 and 1 are on.
                // Progress 1 lights every node and 0 lights none.
                float startProgress = (float)(i + 1) / ProgressNodes.Length;
                bool isOn = startProgress <= progress;
                ProgressNodes[i].SetActive(isOn);
            }
        }
    }
}
