/*
 * Holds the battle function panel's widgets and fills two of them: SetTimeScaleText(2) shows "2倍速"
 * on the speed button, and SetBattleInfo sets the info label.
 */
using TMPro;
using UI;

public class UIBattleFuncPanelView : UIWidgetView
{
    public UILabelButton TimeScaleBtn;
    public UILabelButton AdWatchBtn;
    public TextMeshProUGUI TripleCountDownLabel;
    public TextMeshProUGUI BattleInfoLabel;

    public void SetTimeScaleText(int timeScale)
    {
        TimeScaleBtn.SetString($"{timeScale}倍速");
    }

    public void SetBattleInfo(string info)
    {
        BattleInfoLabel.text = info;
    }
}
