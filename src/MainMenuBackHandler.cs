/*
 * Makes the Escape key toggle an exit dialogue copied from the ExitDialogue prefab: one press
 * creates a copy, the next destroys it.
 */
using UnityEngine;

public class MainMenuBackHandler : MonoBehaviour
{

    public GameObject ExitDialogue;

    private GameObject ExitDialogueInstance;

    void Start()
    {
        
    }

    public void GameExitButtonPressed()
    {
        Debug.Log("Instantiating Exit Dialogue");
        ExitDialogueInstance = Instantiate(ExitDialogue);
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape Button Pressed");

            if (ExitDialogueInstance != null)
            {
                // Time is set back to normal speed when the dialogue closes.
                Time.timeScale = 1;
                Destroy(ExitDialogueInstance);
                Debug.Log("Destroy Exit Dialogue");
            }
            else
            {
                GameExitButtonPressed();
            }
        }
    }
}
