using GameAnalyticsSDK;

/// <summary>
/// Sends the game's design, progression and business events to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	// The carousel's episodes, numbered as UserPrefs.currentFontEpisode counts them.
	public enum EpisodeName
	{
		Main = 1,
		Africa,
		DriftPossible
	}

	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression1, progression2, progression3, score);
	}

	public void LogBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEvent(amount, itemType, itemId, receipt, signature);
	}
}
