using UnityEngine;

/// <summary>
/// A creature riding on the stack. Its mood is the face it shows.
/// </summary>
public class Creature : MonoBehaviour
{
    // 크리쳐 공통 크기 (맞출 때마다 줄어든다)
    public static float Scale = 1f;

    // 잠긴 테마의 크리쳐는 어둡게 칠해진다
    public Color color = Color.white;

    public string Mood { get; private set; } = "Happy";

    public void MakeHappy()
    {
        Mood = "Happy";
    }

    public void MakeSad()
    {
        Mood = "Sad";
    }

    public void MakeEnding()
    {
        Mood = "Ending";
    }

    public void ResetMaterial()
    {
        color = Color.white;
    }
}
