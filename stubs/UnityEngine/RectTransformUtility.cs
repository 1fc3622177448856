// Stand-in for UnityEngine.RectTransformUtility (Unity engine is not available here).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // The camera's ray through the screen point meets the rect's plane; localPoint is that point in
        // the rect's local space. Without a camera the screen point is taken as a world point.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.forward;
            float denominator = Vector3.Dot(ray.direction, normal);
            if (Mathf.Approximately(denominator, 0f))
                return false;
            float distance = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
            localPoint = rect.InverseTransformPoint(ray.GetPoint(distance));
            return true;
        }
    }
}
