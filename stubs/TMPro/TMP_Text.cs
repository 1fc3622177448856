// Stand-in for TMPro.TMP_Text (TextMesh Pro is not available here): keeps the text it shows.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = "";
        private const float FontSize = 36f;

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        // A plain estimate: lines (rich-text tags left out, wrapped at the rect's width; CJK characters
        // a font size of 36 wide, others half) times 1.2 font sizes.
        public float preferredHeight
        {
            get
            {
                string plain = Regex.Replace(_text ?? "", "<[^>]*>", "");
                float width = rectTransform.rect.width;
                int lines = 0;
                foreach (string line in plain.Split('\n'))
                {
                    float lineWidth = 0f;
                    foreach (char c in line)
                        lineWidth += c >= 0x2E80 ? FontSize : FontSize * 0.5f;
                    lines += width > 0f ? System.Math.Max(1, Mathf.CeilToInt(lineWidth / width)) : 1;
                }
                return lines * FontSize * 1.2f;
            }
        }
    }
}
