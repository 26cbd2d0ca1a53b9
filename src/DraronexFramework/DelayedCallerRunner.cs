using UnityEngine;

namespace DraronexFramework.Utils
{
    /// <summary>
    /// Hidden scene object that ticks the delayed calls.
    /// </summary>
    public class DelayedCallerRunner : MonoBehaviour
    {
        void LateUpdate()
        {
            DelayedCaller.Tick();
        }
    }
}
