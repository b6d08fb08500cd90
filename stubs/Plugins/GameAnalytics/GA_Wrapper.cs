// Stand-in for the GameAnalytics SDK's wrapper: there is no analytics service here, so business
// events are only logged.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GA_Wrapper
	{
		public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Debug.Log("[GameAnalytics] business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}

		public static void AddBusinessEventWithReceipt(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string store, string signature)
		{
			Debug.Log("[GameAnalytics] business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType + " (" + store + " receipt)");
		}
	}
}
