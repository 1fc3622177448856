/*
 * Holds the battle result window's widget references and switches its layout. SetIsWin shows the
 * ad button and the statistics in a 560x850 content area with a win or loss title. SetEndless
 * hides the statistics, shrinks the area to 560x400, and titles it with the endless wave count.
 * InitView only sets fixed texts.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIBattleResult
{
    public class UIBattleResultView : UIBaseView
    {
        public UIImage TitleBg;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI DesLabel;
        public UILabelButton ConfirmBtn;
        public UILabelButton AdvRewardBtn;
        public UIButton CloseBtn;
        public TextMeshProUGUI AdvCountLabel;
        public Transform RewardRoot;
        public Transform StatisticsRoot;
        public RectTransform ContentRoot;
        public GameObject StatisticsObj;
        
        public override void InitView()
        {
            ConfirmBtn.SetString("确认");
            AdvRewardBtn.SetString("广告双倍奖励");
            DesLabel.text = "点击空白处关闭";
        }

        public void SetIsWin(bool isWin)
        {
            AdvRewardBtn.gameObject.SetActive(true);
            StatisticsObj.SetActive(true);
            ContentRoot.sizeDelta = new Vector2(560,850);
            
            TitleBg.SpriteName =
                isWin ?
                    "zdjs_di01" 
                    : 
                    "zdjs_di02";
            
            TitleLabel.text = isWin ? "战斗胜利" : "战斗失败";
        }

        public void SetEndless()
        {
            // Unlike SetIsWin, this does not change AdvRewardBtn's visibility, and it always uses
            // the win background.
            StatisticsObj.SetActive(false);
            ContentRoot.sizeDelta = new Vector2(560,400);
            TitleBg.SpriteName = "zdjs_di01";
            TitleLabel.text = $"抵挡了{GameBase.Locator.BattleManager.EndlessLastWaveIndex}波敌人";
        }
    }
}
