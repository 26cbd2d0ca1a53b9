using UnityEngine;

/// <summary>
/// Scene slot for scripts loaded at run time; none are.
/// </summary>
public class DynamicScript : MonoBehaviour
{
}
