// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity engine is not available here).
// Base of the UI components; its messages are protected virtual as in Unity, so derived UI classes override them.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
