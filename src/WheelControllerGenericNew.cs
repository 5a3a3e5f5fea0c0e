using System.Collections;
using EVP;
using UnityEngine;

/// <summary>
/// The player's car: the state of its switches, and the end of a level run, completed or out of
/// time. Its statics are read by the HUD.
/// </summary>
public class WheelControllerGenericNew : MonoBehaviour
{
	public class CarStatus
	{
		// -1 left, 0 none, 1 right.
		public int turn, indi, lastIndi;
		public bool engine, isWiper, isHazard, seatbelt, sportsMode;
	}

	public static CarStatus curStatus = new CarStatus();
	public static bool isLevelFinished;
	public static bool isFirstTime = true;

	Vector3 startPosition, startRotation;

	/// <summary>
	/// A new level starts with the engine on, every other switch off and three stars to lose.
	/// </summary>
	void Awake()
	{
		curStatus = new CarStatus { engine = true };
		isLevelFinished = false;
		UserPrefs.starsForCurrentLevel = 3;
		startPosition = transform.position;
		startRotation = transform.eulerAngles;
	}

	/// <summary>
	/// Once per run: the finish score is the drift total, the next level of the episode unlocks.
	/// </summary>
	public void levelCompleted(float delay)
	{
		if (isLevelFinished)
			return;
		isLevelFinished = true;
		FindObjectOfType<HUDMenuEventListner>().finishScore = GetComponent<VehicleController>().TotalDrift;
		int episode = UserPrefs.currentEpisode - 1;
		if (UserPrefs.currentLevel < UserPrefs.levelsPerEpisode && UserPrefs.unlockLevelsArrays[episode] <= UserPrefs.currentLevel)
			UserPrefs.unlockLevelsArrays[episode] = UserPrefs.currentLevel + 1;
		UserPrefs.Save();
		StartCoroutine(EndLevel(delay, GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE));
	}

	public void levelOutofTime(float delay)
	{
		if (isLevelFinished)
			return;
		isLevelFinished = true;
		SetPhysics(false);
		StartCoroutine(EndLevel(delay, GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELOUTOFTIME));
	}

	IEnumerator EndLevel(float delay, GameManager.SoundState sound, GameManager.GameState state)
	{
		yield return new WaitForSeconds(delay);
		GameManager.Instance.ChangeState(sound, state);
	}

	public void addPhysics()
	{
		SetPhysics(true);
	}

	void SetPhysics(bool on)
	{
		VehicleController vehicle = GetComponent<VehicleController>();
		vehicle.enabled = on;
		vehicle.speed = 0;
	}

	/// <summary>
	/// Back to where the level started, standing still.
	/// </summary>
	public void Respawn()
	{
		transform.position = startPosition;
		transform.eulerAngles = startRotation;
		GetComponent<VehicleController>().speed = 0;
	}

	/// <summary>
	/// Continues the run after a crash.
	/// </summary>
	public void Revive()
	{
		Respawn();
		addPhysics();
		isLevelFinished = false;
	}
}
