using UnityEngine;
using DG.Tweening;

/// <summary>
/// The outline drawn on a block when a fit lands, and the guide shown during the tutorial.
/// </summary>
public class FittingLine : MonoBehaviour
{
    public float alpha;

    public Tweener DoAlpha(float end, float duration)
    {
        return DOTweenShortcut.DoAlpha(this, end, duration);
    }
}
