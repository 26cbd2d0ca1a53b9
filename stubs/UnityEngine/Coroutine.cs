// Stand-in for the Unity engine's Coroutine: one running routine of a MonoBehaviour, resumed by the frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private int yieldFrame;
        private double resumeTime;
        private Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Ready on a later frame than the yield, once a WaitForSeconds has elapsed in scaled time
        // and a yielded coroutine has finished.
        internal bool Ready
        {
            get
            {
                return Time.frameCount > yieldFrame && Time.timeExact >= resumeTime - 1e-6
                    && (waitingFor == null || waitingFor.done);
            }
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e.ToString());
                return;
            }
            object yielded = routine.Current;
            yieldFrame = Time.frameCount;
            resumeTime = yielded is WaitForSeconds wait ? Time.timeExact + wait.seconds : 0;
            waitingFor = yielded as Coroutine;
        }
    }
}
