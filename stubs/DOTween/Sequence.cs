// Stand-in for DOTween's Sequence: tweens and intervals played one after another on one timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> sequenced = new List<Tween>();
        float duration;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        // Puts the tween at the end of the timeline; the sequence owns it from then on.
        internal void Add(Tween tween)
        {
            if (tween.loops == -1) tween.loops = 1;
            tween.isSequenced = true;
            tween.sequencedPosition = duration;
            sequenced.Add(tween);
            duration += tween.FullDuration;
        }

        internal void AddInterval(float interval)
        {
            if (interval > 0f) duration += interval;
        }

        internal override void Startup()
        {
        }

        // A Yoyo loop plays the timeline backwards.
        internal override void Render(int loop, float pos)
        {
            bool forward = !(loopType == LoopType.Yoyo && loop % 2 == 1);
            float position = forward ? pos : duration - pos;
            if (forward)
            {
                for (int i = 0; i < sequenced.Count; i++) Place(sequenced[i], position, true);
            }
            else
            {
                for (int i = sequenced.Count - 1; i >= 0; i--) Place(sequenced[i], position, false);
            }
        }

        internal override void RenderStart()
        {
            for (int i = sequenced.Count - 1; i >= 0; i--) Place(sequenced[i], -1f, false);
        }

        // A tween counts as reached once the play head is past its start (at its start when playing
        // forward), so zero-length tweens are undone when the timeline plays back over them.
        static void Place(Tween tween, float position, bool forward)
        {
            float local = position - tween.sequencedPosition;
            bool reached = local > 0f || (local == 0f && forward);
            float key = reached ? System.Math.Min(local, tween.FullDuration) : -1f;
            if (key == tween.sequencedKey || tween.killed) return;
            if (tween.TargetDestroyed)
            {
                tween.killed = true;
                return;
            }
            tween.sequencedKey = key;
            tween.Goto(key, reached);
        }
    }
}
