/*
 * Progress view that queries the endless battle agent on every call, setting the bar from its wave
 * time rate and the text from its wave index string.
 */
using GameBase;
using GameScripts.EndlessGameAgent;
using GameScripts.GameAgent;
using UI;
using TMPro;
using UnityEngine.UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessProgressView : UIWidgetView
    {
        public UIProgress Progress;
        public TextMeshProUGUI ProgressText;

        public void UpdateView()
        {
            EndlessBattleAgent agent = Locator.BattleManager.EndlessBattleAgent;
            // With no endless battle agent, the bar and text keep their previous values.
            if (agent == null)
            {
                return;
            }

            Progress.SetValue(agent.GetEndlessWaveTimeRate());
            ProgressText.text = agent.GetEndlessWaveIndex();
        }
    }
}
