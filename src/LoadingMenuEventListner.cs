/*
 * Loading screen that survives the scene change, loads the level scene for the current episode
 * asynchronously and then enters gameplay. While loading it sets isloading. If sound was on, it
 * switches sound and music off and marks isAudioDisabled so both can be turned back on afterwards.
 * Audio is restored and the object destroyed either half a second after the load finishes or when
 * the player taps to start, whichever comes first.
 */
using UnityEngine;
using System.Collections;

public class LoadingMenuEventListner : MonoBehaviour 
{

	public GameObject spinner;
	public GameObject tapToStart;
	public GameObject addMessage;
	
    AsyncOperation async;

	void Awake()
	{
		UserPrefs.isloading = true;
        if (UserPrefs.isSound)
        {
            UserPrefs.isMusic = false;
            UserPrefs.isSound = false;
            UserPrefs.isAudioDisabled = true;
        }
    }

	// Use this for initialization
	void Start () 
	{
        UserPrefs.isloading = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		// Kept across the load so that the coroutine finishing the transition keeps running in the
		// new scene.
		DontDestroyOnLoad(this.gameObject);
		
        StartCoroutine("LoadingScene");
		
		if (UserPrefs.isIgnoreAds)
			addMessage.SetActive(false);
	}
	
	void OnDestroy()
	{
		UserPrefs.isloading = false;
	}


    IEnumerator LoadingScene()
    {
        // An episode outside 1 to 4 leaves async null on first use. Yielding null waits one frame,
        // and OnSceneLoaded then runs without a new scene.
        switch (UserPrefs.currentEpisode)
        {
            //Load Day City
            case 1:
                async = Application.LoadLevelAsync("LevelsDemoDay");
                break;
            //Load Industry
            case 2:
                async = Application.LoadLevelAsync("Levels_Industrial");
                break;
            //Load Night City
            case 3:
                async = Application.LoadLevelAsync("LevelsDemoNight");
                break;
            //Load Hill
            case 4:
                async = Application.LoadLevelAsync("Levels_Hill");
                break;
        }
        yield return async;
        StartCoroutine("OnSceneLoaded");
    }

    IEnumerator OnSceneLoaded()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isMusic = true;
            UserPrefs.isAudioDisabled = false;
            GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Destroying the object stops OnSceneLoaded, so this path restores audio itself.
    /// </summary>
    public void OnTouchToStartPress()
    {
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isMusic = true;
			UserPrefs.isAudioDisabled = false;
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		Destroy(this.gameObject);
    }

}
