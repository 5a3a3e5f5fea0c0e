/// <summary>
/// Game-wide settings and the mode being played.
/// </summary>
public static class Constants
{
	public enum GAME_MODE
	{
		NORMAL,
		FUN,
		FREE,
		KIDS,
		INVINCIBLE,
		TIMED
	}

	public static GAME_MODE GameMode = GAME_MODE.NORMAL;

	// Seconds allowed for each level, by episode and level: 60 for a first level, 10 more for each
	// level after it.
	public static float[,] timePerLevel = LevelTimes();

	// Set once extra time has been bought for the level; the star rating then stays as it is.
	public static bool TimePurcahsed = false;

	// Coins for completing a level with 1, 2 or 3 stars.
	public static int[] LEVELCOMPLETEREWARD = { 100, 200, 300 };

	public static int rewardedCashAmount = 500;

	// Minutes to wait between two rewarded videos.
	public static int TIME_TO_SHOW_AD = 5;

	static float[,] LevelTimes()
	{
		float[,] times = new float[UserPrefs.episodes, UserPrefs.levelsPerEpisode];
		for (int episode = 0; episode < UserPrefs.episodes; episode++)
			for (int level = 0; level < UserPrefs.levelsPerEpisode; level++)
				times[episode, level] = 60 + 10 * level;
		return times;
	}
}
