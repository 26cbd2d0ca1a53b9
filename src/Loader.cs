using UnityEngine;
using DG.Tweening;

/// <summary>
/// Loading screen over the first scene. OnGameLaunched fills progress, then fades it out.
/// </summary>
public class Loader : MonoBehaviour
{
    public float progress;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Takes 1 s, the wait OnGameLaunched leaves for it; the screen is switched off at the end.
    /// </summary>
    public void FadeOut()
    {
        DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, 1).SetEase(Ease.OutSine).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
