/*
 * Acts as the finish trigger for the leveling, ripping and rolling tasks. For whichever task
 * PlayerPrefs marks active, a matching vehicle entering the trigger sets that task's static end
 * flag, calls TaskChecker and deactivates this trigger.
 */
using UnityEngine;

public class TaskCompleteChecker : MonoBehaviour {

   
    void OnTriggerEnter(Collider other)
    {
        // Leveling and ripping each require the other flag to be 0, so when both are 1 neither
        // fires; the LevelerRipper name satisfies either check.
        if(PlayerPrefs.GetInt("LevelingTask")==1 && PlayerPrefs.GetInt("RippingTask") == 0)
        if(other.gameObject.tag == "Leveler" || other.gameObject.name == "LevelerRipper")
        {
            GameplayScreensHandler.LevelingEnd = true;
            GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskChecker();
            gameObject.SetActive(false);
            Debug.Log("Next is Ripper");
        }
        if(PlayerPrefs.GetInt("RippingTask") ==1 && PlayerPrefs.GetInt("LevelingTask") == 0)
        if (other.gameObject.tag == "Ripper" || other.gameObject.name == "LevelerRipper")
        {
            Debug.Log("Entered in Ripping");
                GameplayScreensHandler.RippingEnd = true;
            GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskChecker();
            gameObject.SetActive(false);
        }

        // Rolling is checked on its own, and deactivating the object above does not stop this
        // method, so this block can still run in the same call.
        if(PlayerPrefs.GetInt("RollerTask")==1)
        if(other.gameObject.tag == "RoadRoller")
        {
            GameplayScreensHandler.RollingEnd = true;
            GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskChecker();
            gameObject.SetActive(false);
        }
    }
}
