// Stand-in for DOTween's Tween: the timing shared by tweeners and sequences (delay, loops, callbacks).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal Ease easeType = Ease.OutQuad;
        internal bool isRelative;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        // Set when the delay is over and the start values are taken.
        internal bool started;
        // Set once the tween is completed or killed; it is never ticked again.
        internal bool killed;
        // Owned by a sequence: placed on its timeline instead of ticked on its own.
        internal bool isSequenced;
        internal float sequencedPosition;
        internal float sequencedKey = float.NaN;

        float delayElapsed;
        float loopPosition;
        float pendingTime;
        int completedLoops;

        // Length of one loop.
        internal abstract float Duration { get; }

        // Takes the start values.
        internal abstract void Startup();

        // Shows the state at pos (0..Duration) of the given loop.
        internal abstract void Render(int loop, float pos);

        // Shows the state before the tween ran.
        internal abstract void RenderStart();

        internal virtual void OnRelativeChanged()
        {
        }

        // Delay plus every loop; an endless tween counts one loop.
        internal float FullDuration
        {
            get { return delay + Duration * Math.Max(1, loops); }
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object obj = target as UnityEngine.Object;
                return !ReferenceEquals(obj, null) && obj == null;
            }
        }

        // Advances by dt seconds; true when the last loop has ended.
        // An endless tween crosses at most one loop end per tick, so a zero-length one cannot spin.
        internal bool Tick(float dt)
        {
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return false;
                dt = delayElapsed - delay;
                started = true;
                Startup();
            }
            pendingTime += dt;
            float duration = Duration;
            int total = loops == -1 ? -1 : Math.Max(1, loops);
            while (true)
            {
                float remaining = duration - loopPosition;
                if (pendingTime < remaining)
                {
                    loopPosition += pendingTime;
                    pendingTime = 0f;
                    Render(completedLoops, loopPosition);
                    return false;
                }
                pendingTime -= remaining;
                Render(completedLoops, duration);
                completedLoops++;
                loopPosition = 0f;
                if (total != -1 && completedLoops >= total) return true;
                if (total == -1)
                {
                    if (pendingTime > duration) pendingTime = duration > 0f ? pendingTime % duration : 0f;
                    return false;
                }
            }
        }

        // Shows the state at time (0..FullDuration, delay included), as a sequence places it.
        internal void Goto(float time, bool reached)
        {
            if (!reached)
            {
                if (started) RenderStart();
                return;
            }
            float pos = time - delay;
            if (!started)
            {
                if (pos < 0f) return;
                started = true;
                Startup();
            }
            if (pos < 0f)
            {
                RenderStart();
                return;
            }
            int count = Math.Max(1, loops);
            float duration = Duration;
            int loop = duration > 0f ? Math.Min((int)(pos / duration), count - 1) : count - 1;
            Render(loop, duration > 0f ? Math.Min(pos - loop * duration, duration) : 0f);
        }

        // Ends the tween from its last tick: OnComplete, then OnKill.
        internal void Finish()
        {
            killed = true;
            Call(onComplete);
            Call(onKill);
        }

        // Kills the tween; with complete it first jumps to its end and calls OnComplete.
        internal void Kill(bool complete)
        {
            killed = true;
            if (complete)
            {
                if (!started)
                {
                    started = true;
                    Startup();
                }
                int last = loops == -1 ? completedLoops : Math.Max(1, loops) - 1;
                Render(last, Duration);
                Call(onComplete);
            }
            Call(onKill);
        }

        static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
            }
        }
    }
}
