using UnityEngine;

public class MainMenuHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // An ad is requested each time the main menu scene starts.
        AdInitializer.ShowGameStartedAdd();

    }

    public void LoadAdsTestSceneWithLoadingScreen()
    {
        MASHApplication.LoadLevel("AdsTestScene");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
