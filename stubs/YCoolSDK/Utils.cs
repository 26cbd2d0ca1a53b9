// Stand-in for the second channel SDK's log helper: writes to the engine log.
using UnityEngine;

namespace YCoolSDK.Channel
{
    public static class Utils
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
