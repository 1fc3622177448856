/*
 * Quit-panel view whose InitView captions the quit button; the panel controller calls InitView
 * right after loading.
 */
using UI;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessFuncPanelView : UIBaseView
    {
        public UILabelButton QuitBtn;

        public override void InitView()
        {
            base.InitView();
            QuitBtn.SetString("退出");
        }
    }
}
