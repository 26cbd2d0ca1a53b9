using UnityEngine;
using DG.Tweening;

/// <summary>
/// The scrolling background: its zoom, its scroll height and the theme colour it shows.
/// </summary>
public class BackGround : MonoBehaviour
{
    // 배경이 흐르는 속도
    public float fallSpeed;

    private ThemeData theme;
    private int colorIndex;

    // 배경 확대 (판 시작은 1)
    public float Scale { get; set; } = 1f;

    // 배경 스크롤 높이 (판 시작은 0)
    public float Y { get; set; }

    public Color Color { get; private set; }

    public void ApplyTheme(ThemeData theme)
    {
        this.theme = theme;
        colorIndex = 0;
        DOTween.Kill(this);
        Color = theme.backgroundColors[0];
    }

    // 테마의 다음 배경색으로
    public void NextColor()
    {
        colorIndex = (colorIndex + 1) % theme.backgroundColors.Length;
        DOTween.Kill(this);
        DOTween.To(() => Color, x => Color = x, theme.backgroundColors[colorIndex], 0.4f).SetEase(Ease.InOutSine).SetTarget(this);
    }
}
