// Stand-in for GameAnalyticsSDK.GameAnalytics: the static event API prints what it is asked.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Nothing is sent to GameAnalytics: each static event call only prints its arguments to the
    /// console.
    /// </summary>
    public class GameAnalytics : MonoBehaviour
    {
        public static void StartSession()
        {
            Debug.Log("GameAnalytics.StartSession");
        }

        public static void EndSession()
        {
            Debug.Log("GameAnalytics.EndSession");
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics.NewDesignEvent " + eventName + " " + eventValue);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Debug.Log("GameAnalytics.NewBusinessEvent " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GameAnalytics.NewResourceEvent " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }
    }
}
