using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The close (X) button of a panel. The panel adds what a click does; this only plays the click
/// sound.
/// </summary>
public class CloseButton : MonoBehaviour
{
    public Button button;
    public SoundEffector soundEffector;

    void Start()
    {
        button.onClick.AddListener(() =>
        {
            soundEffector.PlaySound("Click");
        });
    }
}
