/*
 * Axis-aligned square in the XY plane for point tests; z is ignored, and Contains counts points on
 * the edges as inside.
 */
using UnityEngine;

namespace GameBase
{
    public class Square
    {
        private Vector3 _center;
        private float _length;

        public Square(Vector3 center, float length)
        {
            _center = center;
            _length = length;
        }

        public bool Contains(Vector3 point)
        {
            return Mathf.Abs(point.x - _center.x) <= _length / 2 && Mathf.Abs(point.y - _center.y) <= _length / 2;
        }

        public float DistanceFromBoundary(Vector3 point)
        {
            // Overshoot past the half length on each axis, clamped at 0, so inside points give 0;
            // for example, center (0,0), length 2 and point (4,5) give dx 3, dy 4, distance 5.
            float dx = Mathf.Max(Mathf.Abs(point.x - _center.x) - _length / 2, 0);
            float dy = Mathf.Max(Mathf.Abs(point.y - _center.y) - _length / 2, 0);
            return Mathf.Sqrt(dx * dx + dy * dy);
        }

        public bool IsClose(Vector3 point, float radius)
        {
            return DistanceFromBoundary(point) <= radius;
        }
    }
}
