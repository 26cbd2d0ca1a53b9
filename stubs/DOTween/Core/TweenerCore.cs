// Stand-in for DOTween's typed tweener: drives one value of type T through a getter and a setter.
using System;

namespace DG.Tweening.Core
{
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly float duration;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        // Optional: the value to move through toward the end (e.g. the shortest rotation).
        readonly Func<T, T, T> pathEnd;

        T startValue;
        T changeEnd;
        T pathTarget;
        bool isFrom;
        T fromValue;
        T fromEnd;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> pathEnd = null)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration < 0f ? 0f : duration;
            this.lerp = lerp;
            this.add = add;
            this.pathEnd = pathEnd;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
            if (isFrom)
            {
                startValue = fromValue;
                changeEnd = fromEnd;
            }
            else
            {
                startValue = getter();
                changeEnd = isRelative ? add(startValue, endValue) : endValue;
            }
            pathTarget = pathEnd != null ? pathEnd(startValue, changeEnd) : changeEnd;
        }

        internal override void ApplyFrom()
        {
            if (started) return;
            fromEnd = getter();
            isFrom = true;
            JumpToFrom();
        }

        internal override void OnRelativeChanged()
        {
            if (isFrom && !started) JumpToFrom();
        }

        void JumpToFrom()
        {
            fromValue = isRelative ? add(fromEnd, endValue) : endValue;
            setter(fromValue);
        }

        internal override void Render(int loop, float pos)
        {
            float fraction = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            float eased = EaseManager.Evaluate(easeType, fraction);
            if (loopType == LoopType.Incremental && loop > 0)
            {
                setter(lerp(startValue, changeEnd, loop + eased));
            }
            else if (eased == 1f)
            {
                setter(changeEnd);
            }
            else if (eased == 0f)
            {
                setter(startValue);
            }
            else
            {
                setter(lerp(startValue, pathTarget, eased));
            }
        }

        internal override void RenderStart()
        {
            setter(startValue);
        }
    }
}
