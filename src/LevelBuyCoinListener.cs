/*
 * Handles the yes and no buttons of a prompt that offers to buy coins. Yes reads the game state
 * that came before the prompt, destroys the matching menu object by its tag, frees unused assets
 * and moves the game to the store. No returns to that earlier state. The two arrays pair coin
 * amounts with store product identifiers by index, largest pack first.
 */
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour {
	
	public UILabel msgLabel;
	
    /// <summary>
    /// Coin counts in the same order as productIdentifiers, so index 0 pairs the largest pack with
    /// its identifier.
    /// </summary>
    private int[] productIdentifiersAmount = {
								160000,
								66000,
								30000,
								16000,
								5000	};
	private string[] productIdentifiers = {             
								"com.brilaro.driving.academy.reloaded.160000coins",
            					"com.brilaro.driving.academy.reloaded.66000coins",
            					"com.brilaro.driving.academy.reloaded.30000coins",
            					"com.brilaro.driving.academy.reloaded.16000coins",
            					"com.brilaro.driving.academy.reloaded.5000coins" };
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each known branch enters the earlier state again right before STORE, so that state is the
	/// one immediately before STORE in the sequence of ChangeState calls.
	/// </summary>
	public void YesBtnOnBuyCoinClicked()
	{
		if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
  			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
  			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
  			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
  			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else
		{
			// Any other earlier state only removes the prompt and goes to the store. It neither
			// unloads assets nor enters the earlier state again.
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}	
	}
	
	public void NoBtnOnBuyCoin()
	{
		// The prompt object is not destroyed on this path.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}
}
