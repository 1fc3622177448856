// Stand-in for UnityEngine.UI.ScrollRect (Unity engine is not available here); nothing scrolls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
    }
}
