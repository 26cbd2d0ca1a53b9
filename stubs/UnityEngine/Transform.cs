// Stand-in for the Unity engine's Transform: local and world position in a parent hierarchy, without rotation or rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue;
        private Vector3 localScaleValue = Vector3.one;
        private Vector3 localEulerAnglesValue;

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEulerAnglesValue; }
            set { localEulerAnglesValue = value; }
        }

        // World position: parent position + parent world scale (per axis) x local position.
        public Vector3 position
        {
            get
            {
                if ((object)parentTransform == null) return localPositionValue;
                return parentTransform.position + Vector3.Scale(parentTransform.WorldScale, localPositionValue);
            }
            set
            {
                if ((object)parentTransform == null) { localPositionValue = value; return; }
                Vector3 offset = value - parentTransform.position;
                Vector3 scale = parentTransform.WorldScale;
                localPositionValue =
                    new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        internal Vector3 WorldScale
        {
            get { return (object)parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.WorldScale, localScaleValue); }
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (!newParent) newParent = null;
            if (ReferenceEquals(newParent, parentTransform)) return;
            for (Transform t = newParent; (object)t != null; t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant " + newParent.name);
                    return;
                }
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            Attach(newParent);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(gameObject, wasActive);
        }

        // Moves this transform under newParent (or to the root) with no other effect.
        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A direct child by name; "a/b" goes down one level per part.
        public Transform Find(string childName)
        {
            Transform current = this;
            foreach (string part in childName.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if ((object)current == null) return null;
            }
            return current;
        }

        // Moves in the transform's own space; with no rotation that adds to the local position.
        public void Translate(Vector3 translation)
        {
            localPositionValue += translation;
        }
    }
}
