// Stand-in for DOTween's settings extensions: chained options on tweens and sequences.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        // The end value becomes start + value (for From, current + value).
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t == null || t.started) return t;
            t.isRelative = isRelative;
            t.OnRelativeChanged();
            return t;
        }

        // loops = -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null || t.started || t.isSequenced) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || t.started || t.isSequenced) return t;
            t.delay = delay < 0f ? 0f : delay;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        // The target jumps to the given value at once and tweens back to the value it had.
        public static T From<T>(this T t) where T : Tweener
        {
            if (t != null) t.ApplyFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || t == null || t.killed || t.isSequenced || s.started) return s;
            TweenManager.Remove(t);
            s.Add(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s == null || s.started) return s;
            s.AddInterval(interval);
            return s;
        }
    }
}
