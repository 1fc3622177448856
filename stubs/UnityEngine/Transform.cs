// Stand-in for UnityEngine.Transform (Unity engine is not available here).
// Parent, children in sibling order, local position/rotation/scale; world values follow the parent chain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // foreach over a transform gives its children, as in Unity.
        public IEnumerator GetEnumerator()
        {
            // The snapshot means that moving children during a foreach still visits every one of
            // them. Unity's enumerator walks child indexes live, so detaching children inside its
            // loop skips some.
            return _children.ToArray().GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Multiplies local scales down the chain axis by axis and ignores any rotation between
            // levels. Unity reads lossyScale from the world matrix, so the two differ for a
            // rotated child under a non-uniformly scaled parent.
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Scales by lossyScale and then rotates, so it never produces skew. Unity's full
            // localToWorld matrix does skew a rotated child under non-uniform parent scale.
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(scale.x == 0f ? 0f : local.x / scale.x, scale.y == 0f ? 0f : local.y / scale.y, scale.z == 0f ? 0f : local.z / scale.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // worldPositionStays keeps the world position, rotation and scale; else the local values stay.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent)
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = _gameObject.activeInHierarchy;
            bool wasAsset = _gameObject.IsAsset;
            Siblings.Remove(this);
            _parent = parent;
            Siblings.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
                _localScale = new Vector3(parentScale.x == 0f ? 0f : worldScale.x / parentScale.x, parentScale.y == 0f ? 0f : worldScale.y / parentScale.y, parentScale.z == 0f ? 0f : worldScale.z / parentScale.z);
            }
            if ((!wasActive || wasAsset) && _gameObject.activeInHierarchy)
                _gameObject.AwakeHierarchy();
        }

        internal List<Transform> Siblings
        {
            get { return _parent != null ? _parent._children : EngineLoop.s_roots; }
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(Siblings.Count);
        }

        // A child by name, or a path "a/b" of names below this transform; inactive ones too.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current._children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }
    }
}
