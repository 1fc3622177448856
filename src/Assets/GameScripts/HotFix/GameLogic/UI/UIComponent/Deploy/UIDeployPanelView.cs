/*
 * Only exposes the deploy panel's start and back buttons; no logic.
 */
using UI;

public class UIDeployPanelView : UIWidgetView
{
    public UIButton StartBtn;
    public UIButton BackBtn;
}
