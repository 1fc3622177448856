// Stand-in for UnityEngine.GameObject (Unity engine is not available here).
// A new GameObject is a root of the scene. MarkAsAsset (stand-in only) takes an object and its
// descendants out of the scene: they never Awake/Start/Update and GameObject.Find skips them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool _isAsset;
        internal bool _activeSelf = true;
        private int _layer;
        private string _tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            EngineLoop.s_roots.Add(_transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
                AddComponent(type);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public int layer
        {
            get { return _layer; }
            // Any int is stored here. Unity logs an error for a layer outside 0 to 31.
            set { _layer = value; }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is accepted here. Unity throws when the tag is not defined in the
            // project's tag list.
            set { _tag = value; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                        return false;
                }
                return true;
            }
        }

        // Prefab asset or part of one (stand-in only).
        internal bool IsAsset
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (t._gameObject._isAsset)
                        return true;
                }
                return false;
            }
        }

        // Stand-in only: makes this object (and what is or will be under it) a prefab asset, out of the
        // scene. Call it right after `new GameObject(..)`, before AddComponent, so nothing Awakes.
        public void MarkAsAsset()
        {
            _isAsset = true;
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            // Changing activity only runs Awake for behaviours not awake yet. This stub sends no
            // OnEnable or OnDisable, which Unity sends to enabled behaviours when an object
            // becomes active or inactive in the hierarchy.
            if (!wasActive && activeInHierarchy)
                AwakeHierarchy();
        }

        // Awake for every behaviour under this object that is active in the hierarchy and not awake yet.
        internal void AwakeHierarchy()
        {
            if (IsAsset || _destroyed || !activeInHierarchy)
                return;
            AwakeActive(this);
        }

        private static void AwakeActive(GameObject go)
        {
            if (!go._activeSelf || go._destroyed)
                return;
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    mb.DoAwake();
            }
            foreach (Transform child in go._transform._children.ToArray())
                AwakeActive(child._gameObject);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentInternal(componentType);
            if (c is MonoBehaviour mb && activeInHierarchy && !IsAsset)
                mb.DoAwake();
            return c;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            if (componentType == typeof(Transform))
                return _transform;
            if (componentType == typeof(RectTransform))
                return ToRectTransform();
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type) == null)
                    AddComponentInternal(require.m_Type);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        // As in Unity, adding a RectTransform replaces the plain Transform (same place, same children).
        private RectTransform ToRectTransform()
        {
            if (_transform is RectTransform rt)
                return rt;
            Transform old = _transform;
            rt = new RectTransform();
            rt._gameObject = this;
            rt._localPosition = old._localPosition;
            rt._localRotation = old._localRotation;
            rt._localScale = old._localScale;
            rt._parent = old._parent;
            rt._children.AddRange(old._children);
            foreach (Transform child in rt._children)
                child._parent = rt;
            List<Transform> siblings = old._parent != null ? old._parent._children : EngineLoop.s_roots;
            int index = siblings.IndexOf(old);
            if (index >= 0)
                siblings[index] = rt;
            _components[0] = rt;
            _transform = rt;
            old._destroyed = true;
            return rt;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t)
                    result.Add(t);
            }
            return result.ToArray();
        }

        // Self first, then the descendants depth-first; only active objects unless includeInactive.
        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            if (includeInactive || activeInHierarchy)
                CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go._activeSelf)
                return;
            foreach (Component c in go._components)
            {
                if (c is T t)
                    result.Add(t);
            }
            foreach (Transform child in go._transform._children)
                CollectInChildren(child._gameObject, includeInactive, result);
        }

        // An active scene object by name, or by path "a/b" ("/a/b" starts at a root).
        public static GameObject Find(string name)
        {
            if (name.StartsWith("/"))
            {
                string[] parts = name.Substring(1).Split(new[] { '/' }, 2);
                foreach (Transform root in EngineLoop.SceneRoots)
                {
                    if (root.name != parts[0])
                        continue;
                    Transform found = parts.Length == 1 ? root : root.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy)
                        return found.gameObject;
                }
                return null;
            }
            string[] split = name.Split(new[] { '/' }, 2);
            foreach (Transform root in EngineLoop.SceneRoots)
            {
                GameObject found = FindUnder(root, split);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static GameObject FindUnder(Transform t, string[] split)
        {
            if (!t._gameObject._activeSelf)
                return null;
            if (t.name == split[0])
            {
                Transform found = split.Length == 1 ? t : t.Find(split[1]);
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            foreach (Transform child in t._children)
            {
                GameObject found = FindUnder(child, split);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
