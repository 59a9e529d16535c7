// Stand-in for the GameAnalytics SDK (not the SDK): an analytics service that can't be reached
// here; each event is printed instead of sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source = 1, Sink = 2 }

    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("GameAnalytics initialized");
        public static void NewDesignEvent(string eventName) => Debug.Log("GA design " + eventName);

        public static void NewResourceEvent(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId) =>
            Debug.Log("GA resource " + flow + " " + currency + " " + amount + " " + itemType + " " + itemId);
    }
}
