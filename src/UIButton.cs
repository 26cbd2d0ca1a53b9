using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A plain button widget. Its Image and Button sit on its own object; panels listen to button.
/// </summary>
public class UIButton : MonoBehaviour
{
    public Button button;
}
