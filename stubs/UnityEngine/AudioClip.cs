// Stand-in for UnityEngine.AudioClip (Unity engine is not available here): a silent clip with a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Public constructor: stand-in only (the YooAsset stand-in hands out blank placeholders).
        public AudioClip()
        {
        }
    }
}
