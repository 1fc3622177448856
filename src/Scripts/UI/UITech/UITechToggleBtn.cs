/*
 * Toggle button that shows or hides a child object named Selected to mark its selected state.
 */
using UI;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UITechToggleBtn : UIButton
    {
        private GameObject SelectedObj;

        protected override void Awake()
        {
            base.Awake();
            // Found once in Awake, so the prefab needs a direct child named Selected before
            // SetSelect is used.
            SelectedObj = transform.Find("Selected").gameObject;
        }

        public void SetSelect(bool isSelected)
        {
            SelectedObj.SetActive(isSelected);
        }
    }
}
