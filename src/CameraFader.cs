using UnityEngine;

/// <summary>
/// Screen fade on the camera; intensity 0 is clear.
/// </summary>
public class CameraFader : MonoBehaviour
{
    public float intensity;
}
