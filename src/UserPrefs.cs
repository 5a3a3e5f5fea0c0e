/*
 * Keeps the player's progress and settings in static fields and moves them to and from
 * PlayerPrefs. Numbers take one key each and booleans are stored as 0 or 1. The three arrays go in
 * as comma-separated text, with the stars grid flattened row by row. Save and Load must use the
 * same keys and encodings, and Load falls back to a default wherever a key is missing.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's state, read by nearly every script. Save writes what must outlive a restart to
/// PlayerPrefs; Load reads it back, with a new player's defaults where nothing was saved.
/// </summary>
public static class UserPrefs
{
	/// <summary>
	/// These two counts size the unlock and stars arrays here and Constants.timePerLevel.
	/// </summary>
	public const int episodes = 4;
	public const int levelsPerEpisode = 24;

	public static int totalCoins;
	public static int coinsCollected;
	public static bool isCoinsPurchsed;
	public static bool isIgnoreAds;
	public static bool isAllUnlocked;
	public static bool isAmazonBuild = false;
	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	// Levels unlocked in each episode; 0 means the episode is locked.
	public static int[] unlockLevelsArrays = new int[episodes];
	public static int[,] starsAgainstLevel = new int[episodes, levelsPerEpisode];
	public static int starsForCurrentLevel = 3;
	public static int timeBonus;
	// Index 0 is the normal mode, always unlocked.
	public static bool[] modesUnlockArray = new bool[4];
	// 0 steering wheel, 1 tilt, 2 buttons.
	public static int accelerometerFactor;
	public static bool isSound = true;
	public static bool isMusic = true;
	public static bool isAudioDisabled;
	public static bool isloading;
	public static bool SettingsMenuEnabled;
	public static bool isTutorialShown;
	public static bool isRatesUS;
	public static bool RateUsNeverClicked;
	public static int currentLevelForRateUs = 1;
	// DateTime.ToBinary of the last rewarded video, as text.
	public static string adLastTime = "";
	public static int unlockedEpisodeNumber = 1;
	// The episode in front in the carousel, 1 being the main one.
	public static int currentFontEpisode = 1;

	/// <summary>True only on the very first launch; read and written straight through PlayerPrefs.</summary>
	public static bool isAppFirstLaunch
	{
		// The key defaults to 1, so this reads true until false is written. Save never sets this
		// key, but its value reaches storage on the next PlayerPrefs.Save.
		get { return PlayerPrefs.GetInt("isAppFirstLaunch", 1) == 1; }
		set { PlayerPrefs.SetInt("isAppFirstLaunch", value ? 1 : 0); }
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("coinsCollected", coinsCollected);
		SetBool("isCoinsPurchsed", isCoinsPurchsed);
		SetBool("isIgnoreAds", isIgnoreAds);
		SetBool("isAllUnlocked", isAllUnlocked);
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetString("unlockLevelsArrays", string.Join(",", unlockLevelsArrays));
		// Cast<int> walks the grid row by row: all 24 levels of episode 0, then episode 1, and so
		// on, 96 numbers in all.
		PlayerPrefs.SetString("starsAgainstLevel", string.Join(",", starsAgainstLevel.Cast<int>()));
		PlayerPrefs.SetString("modesUnlockArray", string.Join(",", modesUnlockArray.Select(unlocked => unlocked ? 1 : 0)));
		PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
		SetBool("isSound", isSound);
		SetBool("isMusic", isMusic);
		SetBool("isTutorialShown", isTutorialShown);
		SetBool("isRatesUS", isRatesUS);
		SetBool("RateUsNeverClicked", RateUsNeverClicked);
		PlayerPrefs.SetInt("currentLevelForRateUs", currentLevelForRateUs);
		PlayerPrefs.SetString("adLastTime", adLastTime);
		PlayerPrefs.SetInt("unlockedEpisodeNumber", unlockedEpisodeNumber);
		PlayerPrefs.SetInt("currentFontEpisode", currentFontEpisode);
		PlayerPrefs.Save();
	}

	public static void Load()
	{
		totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
		coinsCollected = PlayerPrefs.GetInt("coinsCollected", 0);
		isCoinsPurchsed = GetBool("isCoinsPurchsed", false);
		isIgnoreAds = GetBool("isIgnoreAds", false);
		isAllUnlocked = GetBool("isAllUnlocked", false);
		currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
		unlockLevelsArrays = GetInts("unlockLevelsArrays", episodes);
		// Only a player with no saved key gets episode 1 opened with one level; a saved array is
		// kept as it was read.
		if (!PlayerPrefs.HasKey("unlockLevelsArrays"))
			unlockLevelsArrays[0] = 1;
		int[] stars = GetInts("starsAgainstLevel", episodes * levelsPerEpisode);
		// Entry i goes back to [i / 24, i % 24], so entry 30 becomes episode 1, level 6.
		for (int i = 0; i < stars.Length; i++)
			starsAgainstLevel[i / levelsPerEpisode, i % levelsPerEpisode] = stars[i];
		// The count is the array's current length, four, and only a saved 1 counts as unlocked.
		modesUnlockArray = GetInts("modesUnlockArray", modesUnlockArray.Length).Select(unlocked => unlocked == 1).ToArray();
		// Set after loading, so the normal mode is unlocked whatever was saved.
		modesUnlockArray[0] = true;
		accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 0);
		isSound = GetBool("isSound", true);
		isMusic = GetBool("isMusic", true);
		isTutorialShown = GetBool("isTutorialShown", false);
		isRatesUS = GetBool("isRatesUS", false);
		RateUsNeverClicked = GetBool("RateUsNeverClicked", false);
		currentLevelForRateUs = PlayerPrefs.GetInt("currentLevelForRateUs", 1);
		adLastTime = PlayerPrefs.GetString("adLastTime", "");
		unlockedEpisodeNumber = PlayerPrefs.GetInt("unlockedEpisodeNumber", 1);
		currentFontEpisode = PlayerPrefs.GetInt("currentFontEpisode", 1);
		// These flags are never saved and restart false on each load.
		isAudioDisabled = isloading = SettingsMenuEnabled = false;
	}

	static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }

	static int[] GetInts(string key, int count)
	{
		// A missing key gives one empty entry, which fails TryParse and leaves 0. Entries beyond
		// the saved ones stay 0 and extra saved ones are ignored. An unparseable entry also reads
		// as 0, since TryParse sets its out value to 0 on failure.
		string[] saved = PlayerPrefs.GetString(key, "").Split(',');
		int[] values = new int[count];
		for (int i = 0; i < count && i < saved.Length; i++)
			int.TryParse(saved[i], out values[i]);
		return values;
	}
}
