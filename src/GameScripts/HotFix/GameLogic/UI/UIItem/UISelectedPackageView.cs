/*
 * Popup view for choosing one item from a package; InitView fills the Use button caption and the
 * fixed prompt and description texts.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UIItem
{
    public class UISelectedPackageView : UIBaseView
    {
        public Transform ItemNode;
        public TMPro.TextMeshProUGUI ContentLabel;
        public TMPro.TextMeshProUGUI DesLabel;
        public UIButton CloseBtn;
        public UILabelButton UseBtn;

        public void InitView()
        {
            base.InitView();
            UseBtn.SetString("使用");
            ContentLabel.text = "请选择一个道具";
            DesLabel.text = "点击空白处关闭";
        }
    }
}
