using UnityEngine;

/// <summary>
/// A one-shot particle effect; it keeps how many particles its last burst had.
/// </summary>
public class ParticleEffector : MonoBehaviour
{
    public Material material;

    public int LastBurst { get; private set; }

    public void Burst(int count)
    {
        LastBurst = count;
    }
}
