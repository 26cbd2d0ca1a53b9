// Stand-in for the Unity engine's script messages: finds Awake, Start, Update... by reflection and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared =
            BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Type[] BoolParameter = { typeof(bool) };
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        // Calls the message on the behaviour if its class (or the nearest base class) declares it,
        // with any visibility. An exception is logged and the caller goes on, as in the engine.
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), message, args.Length == 0 ? Type.EmptyTypes : BoolParameter);
            if (method == null) return;
            try
            {
                object result = method.Invoke(target, args.Length == 0 ? null : args);
                if (message == "Start" && result is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError((e.InnerException ?? e).ToString());
            }
        }

        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            if (cache.TryGetValue((type, name), out MethodInfo method)) return method;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(name, Declared, null, parameters, null);
                if (method != null) break;
            }
            cache[(type, name)] = method;
            return method;
        }
    }
}
