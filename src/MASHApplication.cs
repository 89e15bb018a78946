using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Every scene change goes through the "MASHInGameLoading" scene, which reads the name saved here.
/// </summary>
public class MASHApplication
{
    //Call this function to load a scene with a loading screen with fadeout and fadein effect
    public static void LoadLevel(string name)
    {
        PlayerPrefs.SetString("MASHSceneToLoadName", name);
        Application.LoadLevel("MASHInGameLoading");
    }
    //Main Menu Plays Count (Useful to check Rate Us Screen or For Other Context)
    public static int MainMenuDisplayCount = 0;
}
