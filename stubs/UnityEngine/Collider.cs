// Stand-in for UnityEngine.Collider and UnityEngine.BoxCollider (Unity engine is not available here).
// Physics.Raycast tests rays against the boxes of the colliders of active scene objects.
namespace UnityEngine
{
    public class Collider : Component
    {
        // Distance along the ray to this collider, or a negative number if the ray misses it.
        internal virtual float Intersect(Ray ray)
        {
            return -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Intersect(Ray ray)
        {
            // A box scaled to nothing along an axis (e.g. a hidden field, scale 0) has no volume: no ray hits it.
            Vector3 scale = transform.lossyScale;
            if (scale.x == 0f || scale.y == 0f || scale.z == 0f)
                return -1f;
            // Into the collider's local space, where the box is axis aligned.
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 ahead = transform.InverseTransformPoint(ray.origin + ray.direction);
            Vector3 dir = ahead - origin;
            Vector3 min = center - size / 2f;
            Vector3 max = center + size / 2f;
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            // Once past this check, a ray that starts inside the box reports a hit at distance 0,
            // whereas Unity's raycasts skip colliders that contain their origin.
            if (tMax < tMin || tMax < 0f)
                return -1f;
            // t is in units of the world direction (dir is its local image), so it is the world distance.
            return Mathf.Max(tMin, 0f);
        }
    }
}
