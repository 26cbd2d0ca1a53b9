// Stand-in for DOTween's Transform shortcuts: move, scale, rotate and kill by component.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Make(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(Snap(x, snapping), p.y, p.z);
            }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Make(() => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, Snap(y, snapping), p.z);
            }, endValue, duration).SetTarget(target);
        }

        // World position height.
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Make(() => target.position.y, y =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, Snap(y, snapping), p.z);
            }, endValue, duration).SetTarget(target);
        }

        // Uniform local scale.
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenFactory.Make(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        }

        // Local Euler angles; WorldAxisAdd and LocalAxisAdd add the value to the current angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenFactory.MakeRotation(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode)
                .SetTarget(target);
        }

        // Kills the tweens whose target is this component.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        static float Snap(float value, bool snapping)
        {
            return snapping ? Mathf.Round(value) : value;
        }
    }
}
