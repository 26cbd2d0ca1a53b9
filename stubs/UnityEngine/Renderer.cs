// Stand-in for the Unity engine's Renderer: an on/off switch and a material of its own (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [NonSerialized] private Material ownMaterial;
        [NonSerialized] private bool owned;

        public bool enabled { get; set; } = true;

        // The material of this renderer alone: made on first use, or copied from an assigned
        // material the first time it is read, so tinting one renderer never tints another.
        public Material material
        {
            get
            {
                if (ownMaterial == null) ownMaterial = new Material();
                else if (!owned) ownMaterial = new Material(ownMaterial);
                owned = true;
                return ownMaterial;
            }
            set
            {
                ownMaterial = value;
                owned = false;
            }
        }

        // For Instantiate: the copy gets its own copy of the original's material.
        internal void CopyMaterial(Renderer original, Dictionary<object, object> map)
        {
            if (original.ownMaterial == null) return;
            ownMaterial = new Material(original.ownMaterial);
            owned = true;
            map.TryAdd(original.ownMaterial, ownMaterial);
        }
    }
}
