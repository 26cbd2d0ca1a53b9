// Stand-in for DOTween's tween manager: the list of running tweens and its runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static void Add(Tween tween)
        {
            // When the runner object is gone, every tween still listed is dropped and a new runner
            // is made. DOTween's own runner is kept across scene loads, so real tweens are not
            // lost this way.
            if (runner == null)
            {
                // First use, or the runner went with the scene: the old tweens go too.
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static void Update(DOTweenComponent from, float deltaTime)
        {
            if (from != runner || tweens.Count == 0) return;
            // Tweens made during this tick start on the next one.
            Tween[] running = tweens.ToArray();
            foreach (Tween tween in running)
            {
                if (tween.killed) continue;
                if (tween.TargetDestroyed)
                {
                    tween.killed = true;
                    tweens.Remove(tween);
                    continue;
                }
                bool done;
                try
                {
                    done = tween.Tick(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
                    tween.killed = true;
                    tweens.Remove(tween);
                    continue;
                }
                if (done)
                {
                    tweens.Remove(tween);
                    tween.Finish();
                }
            }
        }

        internal static int Kill(object target, bool complete)
        {
            if (runner == null) tweens.Clear();
            if (target == null) return 0;
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || !target.Equals(tween.target)) continue;
                tweens.Remove(tween);
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }
    }
}
