using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

/// <summary>
/// Alpha tweens for panels and fitting lines. A new alpha tween replaces the one running on the
/// same target, so a quick Hide then Show ends where the last call asked.
/// </summary>
public static class DOTweenShortcut
{
    public static Tweener DoAlpha(UIComponent target, float endValue, float duration, bool snapping = false)
    {
        return DoAlpha(target, () => target.Alpha, x => target.Alpha = x, endValue, duration, snapping);
    }

    public static Tweener DoAlpha(FittingLine target, float endValue, float duration, bool snapping = false)
    {
        return DoAlpha(target, () => target.alpha, x => target.alpha = x, endValue, duration, snapping);
    }

    static Tweener DoAlpha(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
    {
        DOTween.Kill(target);
        // Snapping rounds every step to a whole value, as DOTween's own snapping does.
        DOSetter<float> apply = snapping ? (x => setter(Mathf.Round(x))) : setter;
        return DOTween.To(getter, apply, endValue, duration).SetTarget(target);
    }
}
