// Stand-in for the GameAnalytics SDK, the analytics service (not rebuilt): each event is printed
// instead of sent.
using System;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName) { Console.WriteLine("[analytics] design " + eventName); }

		public static void NewProgressionEvent(GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
		{
			Console.WriteLine("[analytics] progression " + status + " " + progression1 + ":" + progression2 + ":" + progression3 + " score " + score);
		}

		public static void NewBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
		{
			Console.WriteLine("[analytics] business " + itemType + " " + itemId + " amount " + amount);
		}
	}
}
