using UnityEngine;

/// <summary>
/// The episode carousel of the menu scene, with a lock overlay on each locked episode.
/// </summary>
public class CarouselEventListenerNew : MonoBehaviour
{
	// One overlay per episode, in episode order.
	public GameObject[] episodeLocks = new GameObject[0];

	void Start()
	{
		updateOverlay();
	}

	/// <summary>
	/// Unlocks the episode's first level, unless more of it is unlocked already.
	/// </summary>
	public void UnlockEpisdoe(int episode)
	{
		if (UserPrefs.unlockLevelsArrays[episode - 1] == 0)
			UserPrefs.unlockLevelsArrays[episode - 1] = 1;
		UserPrefs.unlockedEpisodeNumber = episode;
		UserPrefs.Save();
	}

	public void updateOverlay()
	{
		for (int i = 0; i < episodeLocks.Length; i++)
			episodeLocks[i].SetActive(UserPrefs.unlockLevelsArrays[i] == 0);
	}
}
