/*
 * Its back button returns through the loading screen to the scene stored under ProductBackScene.
 */
using UnityEngine;

public class ProductSceneHandler : MonoBehaviour
{

    void Start()
    {

    }


    public void StoreBackPressed()
    {
        MASHApplication.LoadLevel(PlayerPrefs.GetString("ProductBackScene"));
    }

    void Update()
    {
    }
}
