using UnityEngine;

public class MASHInGameLoading : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
	{
        // Loads whatever scene name MASHApplication.LoadLevel saved; an empty key gives an empty
        // name.
        Application.LoadLevel(PlayerPrefs.GetString("MASHSceneToLoadName"));
	}

    // Update is called once per frame
    void Update()
    {

    }
}
