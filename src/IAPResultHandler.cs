/*
 * Popup that shows a message in its label and destroys itself when its close button is pressed.
 */
using UnityEngine;

public class IAPResultHandler : MonoBehaviour {
	
	public UILabel msg;
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetText(string text)
	{
		msg.text = text;
	}
	
	public void OnClickCross()
	{
		Destroy(gameObject);
	}
}
