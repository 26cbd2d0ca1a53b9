using UnityEngine;
using DG.Tweening;

/// <summary>
/// Dark layer behind the settings panel and the popups.
/// </summary>
public class Dimming : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    bool shown;

    void Start()
    {
        // Starts clear unless something already asked for it.
        if (!shown) canvasGroup.alpha = 0;
    }

    public void Show()
    {
        shown = true;
        Fade(1, 0.3f);
    }

    public void Hide()
    {
        shown = false;
        Fade(0, 0.3f);
    }

    void Fade(float endValue, float duration)
    {
        DOTween.Kill(this);
        canvasGroup.blocksRaycasts = shown;
        DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, endValue, duration).SetEase(Ease.OutSine).SetTarget(this);
    }
}
