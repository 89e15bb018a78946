/*
 * Runs the main menu: Start decides whether to show the rate dialogue and counts visits, and the
 * other methods pass button presses to AdInitializer or load scenes through the loading screen.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour 
{

    public GameObject RateusDialogue;

	void Start () 
    {
        if(RateusDialogue==null)        
        {
            RateusDialogue = GameObject.Find("RateUsDialogue");
        }        
        CloseRateUs();
        bool CanDisplayRate = false;
        // The count is read before this visit is added, so the dialogue shows on the second visit
        // (count 1) and then at counts 3, 6, 9 and so on, never on the first; as a static field it
        // starts at 0 on each app launch.
        if(MASHApplication.MainMenuDisplayCount>0)
        {
            if (MASHApplication.MainMenuDisplayCount == 1)//First Time 
            {
                CanDisplayRate = true;
            }
            else if (MASHApplication.MainMenuDisplayCount % 3 == 0)
            {
                CanDisplayRate = true;
            }
        }

        if(CanDisplayRate&&RateusDialogue!=null)
        {
            RateusDialogue.SetActive(true);
        }
        MASHApplication.MainMenuDisplayCount++;
	}

    public void ShowGameCompleteAd()
    {
        AdInitializer.ShowGameCompleteScreenAdd();
    }

    public void StoreButtonPressed()
    {
        // Stores the scene to return to under a per-destination key before leaving, so the next
        // scene's back button can load it.
        PlayerPrefs.SetString("StoreBackScene", "MainMenu");
        MASHApplication.LoadLevel("Store");
    }

    public void ProductsPurchaseButtonPressed()
    {
        PlayerPrefs.SetString("ProductBackScene", "MainMenu");
        MASHApplication.LoadLevel("ProductPurchase");
    }

    public void StartButtonPressed()
    {
        AdInitializer.ShowStartButtonPressAdd();
        MASHApplication.LoadLevel("LevelSelection");
    }

    public void CloseRateUs()
    {
        // Does nothing when no dialogue was assigned or found.
        if (RateusDialogue == null)
        {
            return;
        }
        RateusDialogue.SetActive(false);
    }

    public void MoreAppsButtonClick()
    {
        AdInitializer.MoreAppsButtonPress();
    }
    public void RateUsButtonClick()
    {
        AdInitializer.RateUsButtonPress();
    }
    public void PrivacyPolicyButtonPress()
    {
        AdInitializer.PrivacyPolicyButtonPress();
    }

    public void MoreAppsCBButtonClick()
    {
        AdInitializer.ShowCBMoreApps();
    }

    public void FBButtonClick()
    {
        AdInitializer.FBButtonClick();
    }

    public void TwitterButtonClick()
    {
        AdInitializer.TwitterButtonClick();
    }

    public void GPlusButtonClick()
    {
        AdInitializer.GPlusButtonClick();
    }
	void Update () 
    {
	
	}
}
