using UnityEngine;
using DG.Tweening;

/// <summary>
/// The particles floating through the scene and the blower that pushes them on long combos.
/// </summary>
public class SceneParticleGenerator : MonoBehaviour
{
    public Transform blower;

    public float BlowerGravity { get; set; }

    public int BlowerParticles { get; set; }

    // 파티클이 스크롤된 거리
    public float ScrollOffset { get; private set; }

    // The particles scroll one unit with the stack.
    public void Scroll(float time)
    {
        DOTween.To(() => ScrollOffset, x => ScrollOffset = x, ScrollOffset + 1f, time).SetEase(Ease.InOutSine);
    }
}
