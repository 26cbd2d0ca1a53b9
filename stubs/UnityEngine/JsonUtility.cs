// Stand-in for the Unity engine's JsonUtility: JSON through Newtonsoft.Json with the engine's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            Error = SkipMismatchedField,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        // Sets the fields named in json on an existing object (a MonoBehaviour too); the others keep their values.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        // A value of the wrong type for its field leaves the field as it was (with a warning) instead
        // of failing the whole read; broken JSON still throws.
        private static void SkipMismatchedField(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args)
        {
            ErrorContext context = args.ErrorContext;
            if (context.Handled || context.Member == null) return;
            Debug.LogWarning("JsonUtility: skipped '" + context.Path + "': " + context.Error.Message);
            context.Handled = true;
        }

        // Public instance fields and [SerializeField] ones, never properties, [NonSerialized], readonly,
        // delegate or UnityEngine.Object fields; the engine's own base classes add nothing.
        // Arrays and lists read from json replace the old ones.
        private class FieldsResolver : DefaultContractResolver
        {
            private const BindingFlags Declared =
                BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>();
                for (Type t = objectType; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        bool chosen = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                        if (!chosen || field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly) continue;
                        if (typeof(Delegate).IsAssignableFrom(field.FieldType) || RefersToObjects(field.FieldType)) continue;
                        if (names.Add(field.Name)) members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                if (property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                    property.ObjectCreationHandling = ObjectCreationHandling.Replace;
                return property;
            }

            private static bool IsEngineBase(Type t)
            {
                return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
            }

            private static bool RefersToObjects(Type t)
            {
                if (t.IsArray) return RefersToObjects(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    return RefersToObjects(t.GetGenericArguments()[0]);
                return typeof(Object).IsAssignableFrom(t);
            }
        }
    }
}
