// Stand-in for the channel SDK's log helper: writes to the engine log.
using UnityEngine;

namespace GarleTraSDK.Channel
{
    public static class Utils
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
