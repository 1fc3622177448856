// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro is not available here): a UI label.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
