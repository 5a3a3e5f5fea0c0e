/*
 * Hides the HUD on start; Yes switches to the RATEUS state, while No sets RateUsNeverClicked and
 * returns to the previous game state, both with the click sound.
 */
using UnityEngine;

public class LevelEnjoyMenuEventListner : MonoBehaviour {

	private UIPanel hudPanel;
	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onClickYes()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.RATEUS);
	}
	
	public void onClickNo(){
		UserPrefs.RateUsNeverClicked = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}
		
}
