/*
 * Spins the object about its Y axis at ten degrees per second.
 */
using UnityEngine;

public class RotateCarStand : MonoBehaviour {

	private float speed = 10f;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		transform.Rotate(0, Time.deltaTime*speed, 0);
	}
}
