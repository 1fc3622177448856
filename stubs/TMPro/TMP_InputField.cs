// Stand-in for TMPro.TMP_InputField (TextMesh Pro is not available here): keeps the typed text.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }
}
