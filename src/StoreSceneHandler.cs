using UnityEngine;

public class StoreSceneHandler : MonoBehaviour
{
    public void StoreBackPressed()
    {
        // Returns to the scene saved by whoever opened the store.
        MASHApplication.LoadLevel(PlayerPrefs.GetString("StoreBackScene"));
    }
}
