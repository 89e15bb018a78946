/*
 * Switches a level button between locked and unlocked by setting interactable on whichever Button
 * or Toggle the object has, and shows the Lock overlay while locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionButton : MonoBehaviour 
{


    public GameObject Lock;

    private Text t;

	void Start () 
    {
      
	}

    public void LockButton()
    {
        // Both component types are checked, so an object with either one or both works; Lock must
        // be assigned.
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().interactable = false;
        }
        if (GetComponent<Toggle>() != null)
        {
            GetComponent<Toggle>().interactable = false;
        }
        Lock.SetActive(true);
    }


    public void UnlockButton()
    {
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().interactable = true;
        }
        if (GetComponent<Toggle>() != null)
        {
            GetComponent<Toggle>().interactable = true;
        }
        Lock.SetActive(false);
    }



	// Update is called once per frame
	void Update () 
    {
	
	}
}
