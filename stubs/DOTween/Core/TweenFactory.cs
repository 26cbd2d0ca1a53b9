// Stand-in for DOTween's value plugins: how float, Vector3 and Color values are tweened.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenFactory
    {
        internal static Tweener Make(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new TweenerCore<float>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        internal static Tweener Make(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpVector, (a, b) => a + b));
        }

        internal static Tweener Make(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Register(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        // Euler angles; Fast turns each axis the short way round.
        internal static Tweener MakeRotation(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            TweenerCore<Vector3> tweener = new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpVector, (a, b) => a + b,
                mode == RotateMode.Fast ? ShortestPath : null);
            // Axis-add modes here only make the Euler tween relative, while DOTween's WorldAxisAdd
            // and LocalAxisAdd add the rotation around world or local axes.
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) tweener.isRelative = true;
            return Register(tweener);
        }

        static Vector3 LerpVector(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        static Vector3 ShortestPath(Vector3 start, Vector3 end)
        {
            return new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x), start.y + Mathf.DeltaAngle(start.y, end.y),
                start.z + Mathf.DeltaAngle(start.z, end.z));
        }

        static Tweener Register(Tweener tweener)
        {
            TweenManager.Add(tweener);
            return tweener;
        }
    }
}
