using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraronexFramework.Utils
{
    /// <summary>
    /// Calls an action after a delay, on scaled time unless told otherwise.
    /// </summary>
    public static class DelayedCaller
    {
        private class Call
        {
            public object owner;
            public float delay;
            public float elapsed;
            public Action action;
            public bool ignoreTimeScale;
            public bool keepOnKillEvery;
            public bool killed;
        }

        private static readonly List<Call> calls = new List<Call>();
        private static DelayedCallerRunner runner;

        public static void DelayedCall(float delay, Action call, bool ignoreTimeScale = false, bool keepOnKillEvery = false)
        {
            Add(null, delay, call, ignoreTimeScale, keepOnKillEvery);
        }

        public static void DelayedCall(object owner, float delay, Action call)
        {
            Add(owner, delay, call, false, false);
        }

        // Cancels the pending calls of one owner.
        public static void KillOf(object owner)
        {
            foreach (Call current in calls)
            {
                if (current.owner != null && current.owner.Equals(owner))
                {
                    current.killed = true;
                }
            }
            calls.RemoveAll(c => c.killed);
        }

        // Cancels every pending call except those made to survive it.
        public static void KillEvery()
        {
            foreach (Call current in calls)
            {
                if (!current.keepOnKillEvery)
                {
                    current.killed = true;
                }
            }
            calls.RemoveAll(c => c.killed);
        }

        private static void Add(object owner, float delay, Action call, bool ignoreTimeScale, bool keepOnKillEvery)
        {
            // The runner is gone after a scene reload: the old calls go with it.
            if (runner == null)
            {
                calls.Clear();
                runner = new GameObject("DelayedCaller").AddComponent<DelayedCallerRunner>();
            }

            Call newCall = new Call();
            newCall.owner = owner;
            newCall.delay = delay;
            newCall.action = call;
            newCall.ignoreTimeScale = ignoreTimeScale;
            newCall.keepOnKillEvery = keepOnKillEvery;
            calls.Add(newCall);
        }

        // Run once a frame by the runner.
        internal static void Tick()
        {
            foreach (Call current in calls.ToArray())
            {
                // Killed by an earlier call of this frame.
                if (current.killed)
                {
                    continue;
                }

                current.elapsed += current.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (current.elapsed >= current.delay)
                {
                    current.killed = true;
                    calls.Remove(current);
                    if (current.action != null)
                    {
                        current.action();
                    }
                }
            }
        }
    }
}
