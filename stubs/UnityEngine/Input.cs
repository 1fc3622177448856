// Stand-in for UnityEngine.Input (Unity engine is not available here).
// The host sets the input for one frame with SimulateClick (stand-in only); EngineLoop clears it after the frame.
// A tap is a touch and, as on a phone, the left mouse button too.
namespace UnityEngine
{
    public static class Input
    {
        private static bool s_mouseDown;
        private static Vector3 s_mousePosition;
        private static Touch[] s_touches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch[] touches
        {
            get { return s_touches; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_mouseDown;
        }

        // Stand-in only: a left click at that screen point during the next frame.
        public static void SimulateClick(Vector3 screenPosition)
        {
            s_mouseDown = true;
            s_mousePosition = screenPosition;
            s_touches = new[] { new Touch { fingerId = 0, position = screenPosition } };
        }

        internal static void EndFrame()
        {
            s_mouseDown = false;
            s_touches = new Touch[0];
        }

        internal static void Reset()
        {
            s_mouseDown = false;
            s_touches = new Touch[0];
            s_mousePosition = Vector3.zero;
        }
    }
}
