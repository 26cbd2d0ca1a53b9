using UnityEngine;
using DG.Tweening;

/// <summary>
/// Background music: a main track and a choir under one master volume that fades.
/// </summary>
public class BGMPlayer : MonoBehaviour
{
    public float MasterVolume { get; private set; }

    public bool IsPlaying { get; private set; }

    public float Volume { get; set; } = 1f;

    public float ChoirVolume { get; set; }

    public void Play()
    {
        IsPlaying = true;
    }

    public void Fade(float volume, float time = 1f)
    {
        DOTween.Kill(this);
        if (time > 0f)
        {
            DOTween.To(() => MasterVolume, x => MasterVolume = x, volume, time).SetTarget(this);
        }
        else
        {
            MasterVolume = volume;
        }
    }
}
