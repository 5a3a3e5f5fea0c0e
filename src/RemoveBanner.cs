using UnityEngine;

public class RemoveBanner : MonoBehaviour 
{
	public GameObject addMessage;
	// Use this for initialization
	void Start () 
	{
		// The ad notice is hidden for players who have ad removal.
		if (UserPrefs.isIgnoreAds)
			addMessage.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
