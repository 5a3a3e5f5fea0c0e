/*
 * Declares Twitter login, request and tweet-sheet event handlers plus public Twitter calls, all
 * with empty bodies, so none of them has any effect. TwitterIsLogedIn always reports false. Any
 * caller that checks login will therefore always see a logged-out state.
 */
using UnityEngine;


namespace Prime31
{
	public class SocialManager : MonoBehaviour
	{
		private bool isLoginRequestSent;
		private bool isTwitterLogInRequestSent;
		private bool isTweetPopUpShown;
		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		void OnEnable()
		{
		}
		
		
		void OnDisable()
		{
		}
	
   
#region TwitterManager event listeners
		

	    void loginSucceeded(string username)
	    {
	    }
	    void twitterInitializedEvent()
	    {
	    }
	    
	    void loginFailed(string error)
	    {
	    }
	    
		void requestDidFailEvent(string error)
	    {
	    }
	    
	    void requestDidFinishEvent(object result)
	    {	
	    }
	    
	    
	    void tweetSheetCompletedEvent(bool didSucceed)
	    {
	    }
	   
	    public void TwitterInit()
		{
		}
	
		public void TwitterLogin()
		{
		}
	
		public bool TwitterIsLogedIn()
		{
			return false;
		}

		public void TwitterPostStatus(string status)
		{
		}
#endregion
	}
}
