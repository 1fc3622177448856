/*
 * Holds the move window's mask button, hint label and button container, and sets the hint text on
 * init.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UITowerTransView : UIBaseView
    {
        public UIButton MaskBtn;
        public TextMeshProUGUI InfoLabel;
        public Transform BtnRoot;

        public override void InitView()
        {
            base.InitView();
            InfoLabel.text = "选择要移动到的位置";
        }
    }
}
