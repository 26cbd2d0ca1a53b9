// Stand-in for the Unity engine's object copying: the deep copy behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared =
            BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Copies source with its components and children. Answers the map from every original
        // GameObject, component and renderer material to its copy. References into the copied
        // hierarchy are re-pointed to the copies; arrays and lists are new containers; anything
        // else is shared. [NonSerialized], readonly and delegate fields keep the new object's own value.
        internal static Dictionary<object, object> Copy(GameObject source, out GameObject copy)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            copy = Shell(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
                foreach (FieldInfo field in Fields(from.GetType()))
                    field.SetValue(to, Map(field.GetValue(from), map));
            return map;
        }

        private static GameObject Shell(GameObject source, Transform parent, Dictionary<object, object> map,
            List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            go.transform.Attach(parent);
            map[source] = go;
            foreach (Component original in source.components)
            {
                Component copy = go.transform;
                if (!(original is Transform))
                {
                    copy = (Component)Activator.CreateInstance(original.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                }
                if (original is Renderer renderer) ((Renderer)copy).CopyMaterial(renderer, map);
                map[original] = copy;
                pairs.Add((original, copy));
            }
            for (int i = 0; i < source.transform.childCount; i++)
                Shell(source.transform.GetChild(i).gameObject, go.transform, map, pairs);
            return go;
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            // A copied UnityEvent starts empty here. Unity's Instantiate keeps the persistent
            // listeners set in the inspector.
            if (value is UnityEvent) return Activator.CreateInstance(value.GetType(), true);
            Type type = value.GetType();
            if (value is Array array && array.Rank == 1)
            {
                if (type.GetElementType().IsValueType) return array.Clone();
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            // Other objects are shared with the source here. Unity copies instances of
            // [Serializable] classes held in serialized fields.
            return value;
        }

        private static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> fields)) return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    // Private fields are copied here unless they are skipped. Unity copies only
                    // public or [SerializeField] fields and leaves other private fields at their
                    // defaults.
                    bool skipped = field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false);
                    if (!skipped && !typeof(Delegate).IsAssignableFrom(field.FieldType)) fields.Add(field);
                }
            fieldCache[type] = fields;
            return fields;
        }
    }
}
