/*
 * Button that also shows a label and image. Awake caches the child TextMeshProUGUI named "Text"
 * and the UIImage on the same object. Every setter relies on Awake having run first.
 */
using TMPro;
using UnityEngine;

namespace UI
{
    public class UILabelButton : UIButton
    {
        public UIImage img;

        public TextMeshProUGUI text;
        protected override void Awake()
        {
            base.Awake();
            // Transform.Find returns null when no child is named "Text", and this line then
            // throws.
            text = transform.Find("Text").GetComponent<TextMeshProUGUI>();
            img = transform.GetComponent<UIImage>();
        }

        public void SetString(string value)
        {
            text.text = value;
        }

        public void SetSprite(string spriteName)
        {
            img.SpriteName = spriteName;
        }

        public void SetColor(Color color)
        {
            text.color = color;
        }

        public void SetGray(bool isGray)
        {
            img.IsGray = isGray;
        }
    }
}
