// Stand-in for UnityEngine.Camera (Unity engine is not available here): an orthographic camera looking
// along +z. The view is 2*orthographicSize high and Screen.width/Screen.height times that wide,
// centred on the camera's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The enabled camera of an active scene object tagged "MainCamera" or named "Main Camera".
        public static Camera main
        {
            get
            {
                foreach (GameObject root in EngineLoop.Roots)
                {
                    foreach (Camera camera in root.GetComponentsInChildren<Camera>())
                    {
                        if (camera.enabled && (camera.gameObject.CompareTag("MainCamera") || camera.name == "Main Camera"))
                            return camera;
                    }
                }
                return null;
            }
        }

        private float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float x = ((position.x - cam.x) / HalfWidth + 1f) * 0.5f * Screen.width;
            float y = ((position.y - cam.y) / orthographicSize + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, position.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float x = cam.x + (position.x / Screen.width * 2f - 1f) * HalfWidth;
            float y = cam.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Vector3(x, y, cam.z + position.z);
        }

        // A ray along +z from the world point under the screen point, starting at the camera's plane.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)), Vector3.forward);
        }
    }
}
