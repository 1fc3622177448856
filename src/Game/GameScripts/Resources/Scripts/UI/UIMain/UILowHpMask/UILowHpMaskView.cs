/*
 * Holds the overlay image that the low-health controller keeps fading.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UILowHpMaskView : UIBaseView
    {
        public UIImage MaskImage;
    }
}
