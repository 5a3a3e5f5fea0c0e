using EVP;
using UnityEngine;

/// <summary>
/// A level scene's references for the HUD: the camera controller and the HUD itself.
/// </summary>
public class GamePlayScript : MonoBehaviour
{
	public VehicleCameraController vcc;
	public HUDMenuEventListner HUDScript;
}
