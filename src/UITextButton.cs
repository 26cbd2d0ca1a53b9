using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A button with a label. Its Image and Button sit on its own object; panels listen to button
/// and write text.
/// </summary>
public class UITextButton : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI text;
}
