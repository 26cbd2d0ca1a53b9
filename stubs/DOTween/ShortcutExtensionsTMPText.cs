// Stand-in for DOTween's TextMesh Pro shortcuts: fading a text.
using DG.Tweening.Core;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TextMeshProUGUI target, float endValue, float duration)
        {
            return TweenFactory.Make(() => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration).SetTarget(target);
        }
    }
}
