/*
 * Sets the progress bar from the battle's stage time rate and the text from its wave string.
 */
using GameScripts.GameAgent;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIStageProgressView : UIWidgetView
    {
        public UIProgress Progress;
        public TextMeshProUGUI ProgressText;


        public void UpdateView()
        {
            // For any other agent type the as-cast gives null, and the next line throws.
            var battleAgent = GameBase.Locator.BattleManager.BattleAgent as BattleAgent;
            Progress.SetValue(battleAgent.GetStageTimeRate());
            ProgressText.text = battleAgent.GetWaveTxt();
        }
    }
}
