/*
 * Drives a fill image and an optional slider handle from a value between 0 and 1. Awake reads the
 * image length along the chosen axis. SetValue maps the value into the span between two margins,
 * sets the image's fillAmount, and places the handle at the filled length.
 */
using UnityEngine;

namespace UI
{
    public class UIProgress:MonoBehaviour
    {
        public UIImage ValueImage;
        public RectTransform Slider;
        public bool IsVertical;

        /// <summary>
        /// Read once in Awake, so a later resize of the image is not reflected.
        /// </summary>
        private float _imgSize;

        private float _margin;

        private void Awake()
        {
            if (IsVertical)
            {
                _imgSize = ValueImage.rectTransform.sizeDelta.y;
            }
            else
            {
                _imgSize = ValueImage.rectTransform.sizeDelta.x;
            }
        }

        public void SetMargin(float value)
        {
            _margin = value;
        }

        public void SetValue(float value)
        {
            value = Mathf.Clamp(value, 0, 1);
            var maxValue = _imgSize;
            // With size 200, margin 10 and value 0.5, realValue is 0.5*180+10=100 and fill is 0.5;
            // value 0 gives 0.05 and value 1 gives 0.95.
            var realValue = value * (_imgSize - 2 * _margin) + _margin;
            var fillAmount = (realValue) / (maxValue);
            ValueImage.fillAmount =fillAmount;
            UpdateSlider();
        }

        private void UpdateSlider()
        {
            if (Slider == null)
            {
                return;
            }

            // The handle sits at the filled length, e.g. 0.5*200=100 in the example above.
            var value = ValueImage.fillAmount * _imgSize;
            if (IsVertical)
            {
                Slider.anchoredPosition = new Vector2(0, value);
            }
            else
            {
                Slider.anchoredPosition = new Vector2(value, 0);
            }
        }
    }
}
