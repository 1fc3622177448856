/*
 * View half of the confirm prompt: InitView puts fixed captions on the confirm and cancel buttons,
 * and SetInfoString shows the message text.
 */
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class UIConfirmView : UIBaseView
{
    public TextMeshProUGUI InfoLabel;
    public UILabelButton ConfirmBtn;
    public UILabelButton CancelBtn;
    public UIButton MaskBtn;

    public override void InitView()
    {
        ConfirmBtn.SetString("确认");
        CancelBtn.SetString("取消");
    }

    public void SetInfoString(string value)
    {
        InfoLabel.text = value;
    }
}
