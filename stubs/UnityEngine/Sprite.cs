// Stand-in for UnityEngine.Sprite (Unity engine is not available here): a blank image with a name and a size.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // Public constructor: stand-in only (the YooAsset stand-in hands out blank placeholders).
        public Sprite()
        {
        }

        public Rect rect { get; set; } = new Rect(0f, 0f, 100f, 100f);
    }
}
