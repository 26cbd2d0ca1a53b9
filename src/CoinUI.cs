using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Coin counter in the top corner, plus the coins earned in a run on the result screen. The
/// counter shows its own number; callers set it from the player's data and then animate changes.
/// </summary>
public class CoinUI : UIComponent
{
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI resultCoinText;

    float displayedCoin;
    Vector3 coinTextPosition;

    public override void Start()
    {
        base.Start();
        coinTextPosition = coinText.rectTransform.localPosition;
        resultCoinText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the number at once, stopping a count in progress.
    /// </summary>
    public void SetCoin(int coin)
    {
        DOTween.Kill(coinText);
        SetDisplayed(coin);
    }

    public void AddCoin(int amount)
    {
        CountTo(displayedCoin + amount, 0.6f);
    }

    public void ConsumeCoin(int amount)
    {
        CountTo(displayedCoin - amount, 0.4f);
    }

    void CountTo(float target, float duration)
    {
        DOTween.Kill(coinText);
        DOTween.To(() => displayedCoin, SetDisplayed, target, duration).SetEase(Ease.OutSine).SetTarget(coinText);
    }

    void SetDisplayed(float coin)
    {
        displayedCoin = coin;
        coinText.text = Mathf.RoundToInt(coin).ToString();
    }

    public void Show()
    {
        DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
    }

    public void ShowImmediately()
    {
        DOTween.Kill(this);
        Alpha = 1;
    }

    /// <summary>
    /// Not enough coins: the counter shakes sideways and beeps. An even number of yoyo loops
    /// brings it back to where it was.
    /// </summary>
    public void Beep()
    {
        RectTransform rect = coinText.rectTransform;
        rect.DOKill();
        rect.localPosition = coinTextPosition;
        rect.DOLocalMoveX(12, 0.05f).SetRelative().SetLoops(4, LoopType.Yoyo).SetEase(Ease.InOutSine);
        soundEffector.PlaySound("Beep");
    }

    public void ShowResultCoin(int earned)
    {
        resultCoinText.text = "+" + earned;
        resultCoinText.gameObject.SetActive(true);
        resultCoinText.DOFade(0, 0);
        resultCoinText.DOFade(1, 0.5f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// Hides the earned coins of the last run.
    /// </summary>
    public void Reset()
    {
        resultCoinText.gameObject.SetActive(false);
    }
}
