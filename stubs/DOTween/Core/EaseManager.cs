// Stand-in for DOTween's ease evaluator: Penner's easing equations.
using System;

namespace DG.Tweening.Core
{
    internal static class EaseManager
    {
        /// <summary>
        /// Fixed here, while DOTween uses each tween's own overshoot setting, whose default is this
        /// value.
        /// </summary>
        const double Overshoot = 1.70158;

        // Eased progress for t in 0..1; exactly 0 at the start and 1 at the end.
        internal static float Evaluate(Ease ease, float time)
        {
            if (time <= 0f) return 0f;
            if (time >= 1f) return 1f;
            double t = time;
            double s = Overshoot;
            switch (ease)
            {
                case Ease.Linear: return time;
                case Ease.InSine: return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case Ease.InQuad: return (float)(t * t);
                case Ease.OutQuad: return (float)(-t * (t - 2));
                case Ease.InOutQuad:
                    t *= 2;
                    if (t < 1) return (float)(0.5 * t * t);
                    t -= 1;
                    return (float)(-0.5 * (t * (t - 2) - 1));
                case Ease.InCubic: return (float)(t * t * t);
                case Ease.OutCubic: t -= 1; return (float)(t * t * t + 1);
                case Ease.InOutCubic:
                    t *= 2;
                    if (t < 1) return (float)(0.5 * t * t * t);
                    t -= 2;
                    return (float)(0.5 * (t * t * t + 2));
                case Ease.InQuint: return (float)(t * t * t * t * t);
                case Ease.OutQuint: t -= 1; return (float)(t * t * t * t * t + 1);
                case Ease.InBack: return (float)(t * t * ((s + 1) * t - s));
                case Ease.OutBack: t -= 1; return (float)(t * t * ((s + 1) * t + s) + 1);
                case Ease.InOutBack:
                    s *= 1.525;
                    t *= 2;
                    if (t < 1) return (float)(0.5 * (t * t * ((s + 1) * t - s)));
                    t -= 2;
                    return (float)(0.5 * (t * t * ((s + 1) * t + s) + 2));
                // Eases not listed fall back to linear here, whereas DOTween computes curves such
                // as InOutQuint, Expo, Circ, Elastic and Bounce.
                default: return time;
            }
        }
    }
}
