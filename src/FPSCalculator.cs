using UnityEngine;

/// <summary>
/// Frame rate meter of the scene; nothing reads it.
/// </summary>
public class FPSCalculator : MonoBehaviour
{
}
