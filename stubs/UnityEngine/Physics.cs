// Stand-in for UnityEngine.Physics (Unity engine is not available here).
// Raycast hits the nearest collider of an active scene object.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (GameObject root in EngineLoop.Roots)
            {
                foreach (Collider collider in root.GetComponentsInChildren<Collider>())
                {
                    float distance = collider.Intersect(ray);
                    if (distance >= 0f && distance < best)
                    {
                        best = distance;
                        hitInfo = new RaycastHit { collider = collider };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
