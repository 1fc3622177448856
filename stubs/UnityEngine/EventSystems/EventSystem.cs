// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine is not available here).
// current is the first EventSystem that woke up (null again once it is destroyed). There is no UI
// raycasting: IsPointerOverGameObject answers PointerOverGameObject (stand-in only, false unless set).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_current;

        public static EventSystem current
        {
            get { return s_current; }
        }

        // Stand-in only: what IsPointerOverGameObject answers.
        public bool PointerOverGameObject { get; set; }

        protected override void Awake()
        {
            base.Awake();
            if (s_current == null)
                s_current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return PointerOverGameObject;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            // pointerId is ignored here, unlike Unity, which checks that one pointer.
            return PointerOverGameObject;
        }
    }
}
