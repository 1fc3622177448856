// Stand-in part of YooAsset (YooAsset is not available here): builds a prefab asset from its description.
//
// Description: one JSON object a node:
//   { "name": "UIMainView", "layer": 5, "active": true,
//     "components": [ { "type": "RectTransform" }, { "type": "BoxCollider", "size": [1, 1, 1] } ],
//     "children": [ { "name": "Text", ... } ] }
// "layer" defaults to 0, "active" to true; "components" and "children" are optional; the Transform is always
// there. A component's "type" is its class name (the full name when the simple one is ambiguous), looked up
// in all loaded assemblies. Its other keys set the public field or property of that name: numbers, strings
// (or enum names), bools; arrays of numbers make Vector2 / Vector3 / Color (3 numbers: alpha 1).
//
// Wiring rule (how the editor bound the views): after the whole tree is built, every field of every component
// that Unity would serialize (public, or [SerializeField]) whose type is GameObject, Transform, RectTransform
// or another Component, and that is still null, is set to the node named like the field: the component's own
// node first, then its descendants breadth-first; a leading "_" or "m_" of the field name is dropped and case
// is ignored. For a Component type the node's component of that type is used, added if the node lacks it.
// A List<T> or T[] field of such a type (null or empty) is filled from the children, in order, of the node
// named like the field. A field with no node of its name stays null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace YooAsset
{
    internal static class PrefabBuilder
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>
        /// Builds the described tree as a prefab asset (out of the scene, nothing awakes) and wires it.
        /// </summary>
        public static GameObject Build(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                var nodes = new List<GameObject>();
                var root = BuildNode(document.RootElement, null, nodes);
                foreach (var node in nodes)
                {
                    var components = node.GetComponents<Component>();
                    for (int i = 0; i < components.Length; i++)
                    {
                        Wire(components[i]);
                        components = node.GetComponents<Component>();
                    }
                }
                return root;
            }
        }

        private static GameObject BuildNode(JsonElement json, Transform parent, List<GameObject> nodes)
        {
            var go = new GameObject(json.GetProperty("name").GetString());
            if (parent == null)
            {
                go.MarkAsAsset();
            }
            else
            {
                go.transform.SetParent(parent, false);
            }
            if (json.TryGetProperty("layer", out var layer))
            {
                go.layer = layer.GetInt32();
            }
            if (json.TryGetProperty("components", out var components))
            {
                foreach (var component in components.EnumerateArray())
                {
                    AddComponent(go, component);
                }
            }
            nodes.Add(go);
            if (json.TryGetProperty("children", out var children))
            {
                foreach (var child in children.EnumerateArray())
                {
                    BuildNode(child, go.transform, nodes);
                }
            }
            if (json.TryGetProperty("active", out var active) && !active.GetBoolean())
            {
                go.SetActive(false);
            }
            return go;
        }

        private static void AddComponent(GameObject go, JsonElement json)
        {
            var type = FindType(json.GetProperty("type").GetString());
            if (type == null)
            {
                return;
            }
            var component = go.AddComponent(type);
            foreach (var property in json.EnumerateObject())
            {
                if (property.Name != "type")
                {
                    SetValue(component, property.Name, property.Value);
                }
            }
        }

        private static void SetValue(Component component, string name, JsonElement json)
        {
            var type = component.GetType();
            var field = type.GetField(name);
            var property = field == null ? type.GetProperty(name) : null;
            var valueType = field?.FieldType ?? property?.PropertyType;
            if (valueType == null)
            {
                Debug.LogError($"{type.Name} has no field or property {name} ({component.gameObject.name})");
                return;
            }
            var value = ToValue(json, valueType);
            if (field != null)
            {
                field.SetValue(component, value);
            }
            else
            {
                property.SetValue(component, value);
            }
        }

        private static object ToValue(JsonElement json, Type type)
        {
            switch (json.ValueKind)
            {
                case JsonValueKind.Array:
                    var n = json.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                    if (type == typeof(Vector2))
                    {
                        return new Vector2(n[0], n[1]);
                    }
                    if (type == typeof(Vector3))
                    {
                        return new Vector3(n[0], n[1], n[2]);
                    }
                    return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                case JsonValueKind.String:
                    return type.IsEnum ? Enum.Parse(type, json.GetString()) : json.GetString();
                case JsonValueKind.Number:
                    return type.IsEnum ? Enum.ToObject(type, json.GetInt32()) : Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
                default:
                    return json.GetBoolean();
            }
        }

        private static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var found))
            {
                return found;
            }
            var matches = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                .Where(t => typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name)).ToList();
            if (matches.Count > 1)
            {
                matches = matches.Where(t => t.FullName == name).ToList();
            }
            if (matches.Count != 1)
            {
                Debug.LogError(matches.Count == 0 ? $"Unknown component type: {name}" : $"Ambiguous component type: {name} (use its full name)");
                return null;
            }
            s_types[name] = matches[0];
            return matches[0];
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static void Wire(Component component)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.IsNotSerialized || field.IsInitOnly)
                    {
                        continue;
                    }
                    var value = field.GetValue(component);
                    var elementType = field.FieldType.IsArray ? field.FieldType.GetElementType()
                        : field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? field.FieldType.GetGenericArguments()[0] : null;
                    if (elementType != null && IsWirable(elementType) && (value == null || ((ICollection)value).Count == 0))
                    {
                        var node = FindNode(component.gameObject, field.Name);
                        if (node == null)
                        {
                            continue;
                        }
                        var items = Array.CreateInstance(elementType, node.transform.childCount);
                        for (int i = 0; i < items.Length; i++)
                        {
                            items.SetValue(Resolve(node.transform.GetChild(i).gameObject, elementType), i);
                        }
                        field.SetValue(component, field.FieldType.IsArray ? items : Activator.CreateInstance(field.FieldType, items));
                    }
                    else if (IsWirable(field.FieldType) && value == null)
                    {
                        var node = FindNode(component.gameObject, field.Name);
                        if (node != null)
                        {
                            field.SetValue(component, Resolve(node, field.FieldType));
                        }
                    }
                }
            }
        }

        private static bool IsWirable(Type type)
        {
            return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        private static object Resolve(GameObject node, Type type)
        {
            return type == typeof(GameObject) ? node : node.GetComponent(type) ?? node.AddComponent(type);
        }

        /// <summary>
        /// The node named like the field: the own node first, then its descendants breadth-first.
        /// </summary>
        private static GameObject FindNode(GameObject own, string fieldName)
        {
            var name = fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName.StartsWith("_") ? fieldName.Substring(1) : fieldName;
            var queue = new Queue<Transform>();
            queue.Enqueue(own.transform);
            while (queue.Count > 0)
            {
                var transform = queue.Dequeue();
                if (string.Equals(transform.name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return transform.gameObject;
                }
                foreach (Transform child in transform)
                {
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
