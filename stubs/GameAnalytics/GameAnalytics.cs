// Stand-in for the analytics SDK's event calls: each event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// These events are only written to the log. The real SDK sends them to the GameAnalytics
    /// service.
    /// </summary>
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Debug.Log("[Analytics] progression " + progressionStatus + " " + progression01 + " score " + score);
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("[Analytics] design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("[Analytics] design " + eventName + " = " + eventValue);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("[Analytics] resource " + flowType + " " + amount + " " + currency + " " + itemType + "/" + itemId);
        }
    }
}
