// Stand-in for the Unity engine's SerializeField attribute: marks a non-public field as saved and copied.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
