// Stand-in for the Unity engine's MonoBehaviour: a script component that gets messages and runs coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        // Runs the routine to its first yield at once; the engine resumes it on later frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            coroutine.Step();
            if (!coroutine.done) Engine.AddCoroutine(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => ReferenceEquals(c.owner, this));
        }
    }
}
