using UnityEngine;

/// <summary>
/// The mode unlock offer. mode is the locked mode the player asked for, unlocked when the
/// rewarded video finishes.
/// </summary>
public class UnlockModesEventListner : MonoBehaviour
{
	public static Constants.GAME_MODE mode;
}
