/*
 * Shows which episode was just unlocked and, on confirmation, has the carousel menu unlock the
 * next one. Start sets the label only for unlockedEpisodeNumber 2 or 3; other values leave its
 * text as it is.
 */
using UnityEngine;

public class NewEpisodeUnlocked : MonoBehaviour {
	
	public UILabel lblEpisodeName;

	// Use this for initialization
	void Start () {
		if(UserPrefs.unlockedEpisodeNumber  == 2)
        {
            lblEpisodeName.text = EngLang.STR_LevelObtainNewEpisode1LabelText;
        }
		 if(UserPrefs.unlockedEpisodeNumber  == 3)
        {
            lblEpisodeName.text =  EngLang.STR_LevelObtainNewEpisode2LabelText;
        }

	}

	// Update is called once per frame
	void Update () {
	
	}

	
	
	public void LevelUnlockedOk(){
		// Main unlocks episode 2 and Africa unlocks episode 3, while DriftPossible does nothing.
		// Both unlocks need an object tagged CarouselMenu carrying CarouselEventListenerNew, whose
		// overlay is then refreshed.
		if(UserPrefs.currentFontEpisode == (int)GAManager.EpisodeName.DriftPossible)
			{}
		else if(UserPrefs.currentFontEpisode == (int)GAManager.EpisodeName.Africa)
		{
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
		else if(UserPrefs.currentFontEpisode == (int)GAManager.EpisodeName.Main)
		{
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
	}
}
