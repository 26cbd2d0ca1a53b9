using UnityEngine;
using DG.Tweening;

/// <summary>
/// The game camera: one height for home, play and result, and the theme's clear colour.
/// </summary>
public class SnapFitCamera : MonoBehaviour
{
    public CameraFader cameraFader;

    // 화면 위의 오버레이 이미지 (Renderer)
    public GameObject cover;

    public float homeY = 6f;
    public float defaultY = 0f;
    public float resultY = -2f;
    public float distance = -15f;

    public Color BackgroundColor { get; private set; }

    void Awake()
    {
        transform.localPosition = new Vector3(0, homeY, distance);
    }

    public void MoveToHome(float time = 1f)
    {
        MoveTo(homeY, time);
    }

    public void MoveToDefault()
    {
        MoveTo(defaultY, 1f);
    }

    public void MoveToResult()
    {
        MoveTo(resultY, 1f);
    }

    // Stops a shake or an earlier move and centres the camera before it goes to y.
    private void MoveTo(float y, float time)
    {
        transform.DOKill();
        transform.localPosition = new Vector3(0, transform.localPosition.y, distance);
        if (time > 0f)
        {
            transform.DOLocalMoveY(y, time).SetEase(Ease.InOutSine);
        }
        else
        {
            transform.localPosition = new Vector3(0, y, distance);
        }
    }

    public void ApplyTheme(ThemeData theme)
    {
        BackgroundColor = theme.backgroundColors[0];
    }
}
