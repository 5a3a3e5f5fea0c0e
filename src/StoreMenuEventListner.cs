/*
 * Coin store screen: it fills five package rows with fixed prices and coin counts, keeps the coin
 * total label current, and sends the chosen product identifier to GameManager.PurchasePackage. The
 * back button destroys the store and returns to the state recorded before it.
 */
using UnityEngine;

/// <summary>
/// Serializable so that the pair of labels for each package can be set up in the Inspector.
/// </summary>
[System.Serializable]
public class CoinsDetail
{
	public UILabel PackageCoinslbl;
	public UILabel packageAmountlbl;
}

public class StoreMenuEventListner : MonoBehaviour {
	
	public CoinsDetail[] arrayOfCoins;
	
	public UILabel coinslbl;
    // Use this for initialization
    void Start()
    {
    	
		coinslbl.text = UserPrefs.totalCoins.ToString()	;
		

		// Rows are filled from the largest pack at index 4 down to the smallest at index 0, so
		// arrayOfCoins needs at least five entries. The button handlers run from package 1 (5,000)
		// to package 5 (160,000).
		arrayOfCoins[4].packageAmountlbl.GetComponent<UILabel>().text = "$9.99";		
		arrayOfCoins[4].PackageCoinslbl.GetComponent<UILabel>().text = "160,000";
		arrayOfCoins[3].packageAmountlbl.GetComponent<UILabel>().text = "$5.99";		
		arrayOfCoins[3].PackageCoinslbl.GetComponent<UILabel>().text = "66,000";
		arrayOfCoins[2].packageAmountlbl.GetComponent<UILabel>().text = "$3.99";		
		arrayOfCoins[2].PackageCoinslbl.GetComponent<UILabel>().text = "30,000";
		arrayOfCoins[1].packageAmountlbl.GetComponent<UILabel>().text = "$1.99";		
		arrayOfCoins[1].PackageCoinslbl.GetComponent<UILabel>().text = "16,000";
		arrayOfCoins[0].packageAmountlbl.GetComponent<UILabel>().text = "$0.99";		
		arrayOfCoins[0].PackageCoinslbl.GetComponent<UILabel>().text = "5,000";
	}

    void OnDestroy()
    {

    }
	
	public void BackBtn()
	{
		// Destroy takes effect at the end of the frame, so the state change below still runs in
		// this call.
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}

	
    #region package buttons
	
    public void coinsPackage1Pressed()
    {
        GameManager.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.5000coins");
    }

    public void coinsPackage2Pressed()
    {
		GameManager.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.16000coins");
    }

    public void coinsPackage3Pressed()
    {
		GameManager.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.30000coins");
    }

	public void bcoinsPackage4Pressed()
    {
		GameManager.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.66000coins");
    }

    public void coinsPackage5Pressed()
    {
		GameManager.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.160000coins");
    }
    #endregion
		

	
    // Update is called once per frame
    void Update()
    {
		coinslbl.text = UserPrefs.totalCoins.ToString();

    }
	
	public void updateCoions()
	{
		coinslbl.text = UserPrefs.totalCoins.ToString();
	}

}
