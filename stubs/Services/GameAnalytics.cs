// Stand-in for the GameAnalytics SDK: each event prints.
using System;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Events only print here; the real SDK sends them to GameAnalytics.
    /// </summary>
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("[GameAnalytics] design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("[GameAnalytics] design " + eventName + " " + eventValue);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Console.WriteLine("[GameAnalytics] business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType + " receipt " + receipt + " signature " + signature);
        }
    }
}
