// Stand-in for UnityEngine.Object.Instantiate (Unity engine is not available here).
// Instantiate copies the whole hierarchy of a GameObject (of a component's GameObject for a component):
// every object (name, active flag, layer, tag) and a new instance of every component. The fields copied
// are what Unity serializes: public fields and [SerializeField] fields of the project's classes, and the
// state of the built-in components (all their fields not marked [NonSerialized]: transform values,
// RectTransform fields, colours, sprites, texts, ...). Plain values and structs are copied as they are;
// lists, arrays and [Serializable] classes are copied deeply; a UnityEvent starts with no listeners.
// Remapping: a UnityEngine.Object reference (GameObject or component) that points inside the original
// hierarchy is replaced by its counterpart in the copy (also inside List<T>/arrays); references to
// anything outside (sprites, other scene objects, assets) stay as they are. Delegates, dictionaries and
// other unserialized fields keep the value the new component's constructor gave them.
// After the copy is placed, Awake runs on its active behaviours (if it is in the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, true, position, rotation);
        }

        private static Object Clone(Object original, Transform parent, bool worldPositionStays, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?._gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy._instanceId = ++s_nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            if (parent != null)
                root._transform.SetParent(parent, worldPositionStays);
            if (setPose)
            {
                root._transform.position = position;
                root._transform.rotation = rotation;
            }
            root.AwakeHierarchy();
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            if (parent != null)
            {
                EngineLoop.s_roots.Remove(go._transform);
                go._transform._parent = parent;
                parent._children.Add(go._transform);
            }
            go._activeSelf = source._activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            if (source._transform is RectTransform)
                go.AddComponentInternal(typeof(RectTransform));
            map[source] = go;
            map[source._transform] = go._transform;
            foreach (Component c in source._components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source._transform._children)
                CopyTree(child._gameObject, go._transform, map);
            return go;
        }

        // Copies the serialized fields declared below Component (below object for a [Serializable] class).
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool builtIn = t.Assembly == stubs;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!builtIn && !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                        continue;
                    if (TryCopyValue(field.GetValue(source), map, out object value))
                        field.SetValue(target, value);
                }
            }
        }

        private static bool TryCopyValue(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string)
                return true;
            Type type = value.GetType();
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped))
                    copy = mapped;
                return true;
            }
            if (type.IsValueType)
                return true;
            if (value is Events.UnityEventBase)
            {
                copy = Activator.CreateInstance(type, true);
                return true;
            }
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!TryCopyValue(array.GetValue(i), map, out object item))
                        return false;
                    newArray.SetValue(item, i);
                }
                copy = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    if (!TryCopyValue(element, map, out object item))
                        return false;
                    list.Add(item);
                }
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
            {
                object instance = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, instance, map);
                copy = instance;
                return true;
            }
            return false;
        }
    }
}
