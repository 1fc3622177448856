// Stand-in for UnityEngine.RectTransform (Unity engine is not available here).
// anchoredPosition is the pivot's place relative to the anchor point in the parent's rect, read from
// and written to localPosition as in Unity; rect follows sizeDelta, anchors and the parent's rect.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 _pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return _anchorMin; }
            set { _anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return _anchorMax; }
            set { _anchorMax = value; }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        private Rect ParentRect
        {
            get { return _parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); }
        }

        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentRect.size;
                float width = _sizeDelta.x + parentSize.x * (_anchorMax.x - _anchorMin.x);
                float height = _sizeDelta.y + parentSize.y * (_anchorMax.y - _anchorMin.y);
                return new Rect(-_pivot.x * width, -_pivot.y * height, width, height);
            }
        }

        // The anchor reference point of the pivot, in the parent's local space.
        private Vector2 AnchorPoint
        {
            get
            {
                Rect p = ParentRect;
                float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
                float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
                return new Vector2(p.x + p.width * ax, p.y + p.height * ay);
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 anchor = AnchorPoint;
                return new Vector2(_localPosition.x - anchor.x, _localPosition.y - anchor.y);
            }
            set
            {
                Vector2 anchor = AnchorPoint;
                _localPosition = new Vector3(anchor.x + value.x, anchor.y + value.y, _localPosition.z);
            }
        }
    }
}
