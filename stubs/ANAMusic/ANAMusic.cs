// Stand-in for the Android native audio plug-in's music player: pause and resume are logged.
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
    public static class ANAMusic
    {
        public static void OnApplicationPause(bool isPaused)
        {
            Debug.Log("[NativeAudio] music " + (isPaused ? "paused" : "resumed"));
        }
    }
}
