/*
 * Exposes the single button that a move-target widget wires to its click handler.
 */
namespace UI
{
    public class UITowerTransBtnView : UIBaseView
    {
        public UIButton TransBtn;

    }
}
