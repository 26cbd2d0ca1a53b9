// Stand-in for the Unity engine's Object: names, copying, end-of-frame destruction, lookup and destroyed-equals-null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Gives a component its GameObject's name, copies objects through Cloner, queues destruction
    /// with Engine, and makes ==, != and bool treat a destroyed object as null.
    /// </summary>
    public class Object
    {
        [NonSerialized] private string objectName = "";
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool destroyPending;

        public string name
        {
            get { return this is Component c && (object)c.gameObject != null ? c.gameObject.name : objectName; }
            set
            {
                if (this is Component c && (object)c.gameObject != null) c.gameObject.name = value;
                else objectName = value ?? "";
            }
        }

        // Copies a GameObject (with its components and children) or the GameObject of a component,
        // and answers the matching copy. A Material gives a new Material with the same values.
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, true);
        }

        private static T Instantiate<T>(T original, Transform parent, bool useParent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Material material) return (T)(Object)new Material(material);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Other types, such as a ScriptableObject, throw here, unlike Unity, which copies them
            // too.
            if ((object)source == null) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            Dictionary<object, object> map = Cloner.Copy(source, out GameObject copy);
            if (useParent) copy.transform.SetParent(parent, false);
            else copy.transform.localPosition = source.transform.position;
            Engine.AwakeHierarchy(copy);
            return (T)map[original];
        }

        // Marks the object for destruction at the end of the current frame; it stays readable until then.
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyPending) return;
            obj.destroyPending = true;
            Engine.QueueDestroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // Live scene objects active in the hierarchy (prefabs and inactive objects are left out).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T asT) found.Add(asT);
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>
        /// A destroyed object is not Equals to null in this stub, unlike Unity, where Equals keeps
        /// the same null rule as ==.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
