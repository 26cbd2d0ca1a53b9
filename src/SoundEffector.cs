using UnityEngine;

/// <summary>
/// Plays the sound effects. There is no speaker here: it keeps the last sound and logs it.
/// </summary>
public class SoundEffector : MonoBehaviour
{
    public string LastSound { get; private set; }

    public void PlaySound(string soundName)
    {
        PlaySound(soundName, 1f, 1f);
    }

    public void PlaySound(string soundName, float volume, float pitch)
    {
        // 사운드 꺼짐
        if (AudioListener.pause)
        {
            return;
        }
        LastSound = soundName;
        Debug.Log("[Sound] " + soundName + " volume " + volume + " pitch " + pitch);
    }

    // 콤보에 맞는 음
    public void PlayMelody(int combo)
    {
        PlaySound("Melody" + combo);
    }

    public void PlayCompleteMelody()
    {
        PlaySound("CompleteMelody");
    }
}
