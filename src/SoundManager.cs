using EVP;
using UnityEngine;

/// <summary>
/// Plays the sound of the GameManager's sound state. The music is the AudioSource on this object;
/// effects play on gamePlayEffectsSource, only while sound is on.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource gamePlayEffectsSource;
	public AudioClip buttonClickSound;
	public AudioClip vehicleStartSound;
	public AudioClip applauseSound;
	public AudioClip iapSuccessSound;
	public AudioClip levelSuccessSound;
	public AudioClip levelFailSound;
	public AudioClip hornSound;

	/// <summary>
	/// Mute and unmute act whatever isSound says: the settings send UNMUTESOUND before they set it.
	/// </summary>
	public void PlaySound()
	{
		switch (GameManager.Instance.GetSoundState())
		{
			case GameManager.SoundState.MUTESOUND:
				GetComponent<AudioSource>().Stop();
				break;
			case GameManager.SoundState.UNMUTESOUND:
				GetComponent<AudioSource>().Play();
				break;
			case GameManager.SoundState.APPLAUSESOUND:
				// Played as the source's clip, so that StopLevelCompleteSound can stop it.
				if (UserPrefs.isSound)
				{
					gamePlayEffectsSource.clip = applauseSound;
					gamePlayEffectsSource.Play();
				}
				break;
			case GameManager.SoundState.BUTTONCLICKSOUND:
				PlayEffect(buttonClickSound);
				break;
			case GameManager.SoundState.VEHICLESTARTSOUND:
				PlayEffect(vehicleStartSound);
				break;
			case GameManager.SoundState.IAPSUCCESSSOUND:
				PlayEffect(iapSuccessSound);
				break;
			case GameManager.SoundState.LEVELSUCCESSSOUND:
				PlayEffect(levelSuccessSound);
				break;
			case GameManager.SoundState.LEVELFAILSOUND:
				PlayEffect(levelFailSound);
				break;
		}
	}

	void PlayEffect(AudioClip clip)
	{
		if (UserPrefs.isSound)
			gamePlayEffectsSource.PlayOneShot(clip);
	}

	public void CarHorn()
	{
		PlayEffect(hornSound);
	}

	/// <summary>
	/// Silences the player's car engine.
	/// </summary>
	public void DisableEddyAudio()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
			player.GetComponent<VehicleAudio>().enabled = false;
	}

	public void StopLevelCompleteSound()
	{
		gamePlayEffectsSource.Stop();
	}
}
