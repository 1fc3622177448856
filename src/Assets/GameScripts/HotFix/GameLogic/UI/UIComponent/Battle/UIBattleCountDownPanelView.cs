/*
 * Shows the given countdown text, then snaps the panel to double scale and tweens it back to
 * normal over 0.8 seconds.
 */
using DG.Tweening;
using UI;
using UnityEngine;

public class UIBattleCountDownPanelView : UIWidgetView
{
    public TMPro.TextMeshProUGUI CountDownText;
    public UIImage WarningImage;
    public TMPro.TextMeshProUGUI BossSkillText;

    public void SetCountDownText(string text)
    {
        CountDownText.text = text;
        
        transform.localScale= Vector3.one * 2;
        transform.DOScale(Vector3.one, 0.8f);
    }
}
