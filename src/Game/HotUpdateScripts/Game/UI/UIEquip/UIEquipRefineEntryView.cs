/*
 * Shows either the lock marker or the normal marker for a refine row, never both, and exposes the
 * button that covers the row.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UIEquip
{
    public class UIEquipRefineEntryView : UIBaseView
    {
        public UIImage LockSign;
        public UIImage Sign;
        public UIButton MaskBtn;

        public void SetLock(bool isLock)
        {
            LockSign.gameObject.SetActive(isLock);
            Sign.gameObject.SetActive(!isLock);
        }
    }
}
