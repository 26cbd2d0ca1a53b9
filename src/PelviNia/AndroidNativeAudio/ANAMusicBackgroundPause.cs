/*
 * Forwards Unity's pause and resume notifications for this GameObject to
 * ANAMusic.OnApplicationPause, passing the flag unchanged.
 */
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
    public class ANAMusicBackgroundPause : MonoBehaviour
    {

        private void OnApplicationPause(bool isPaused)
        {
            ANAMusic.OnApplicationPause(isPaused);
        }


    }
}
