/*
 * Switches the player between walking and driving. OnTriggerEnter and OnTriggerExit track the
 * entrance trigger the character is standing in and show or hide the enter button. EnterInVehicle
 * then picks the vehicle by the name of that entrance's parent, hands the camera and input to it,
 * and deactivates the character. When the character is re-enabled with
 * GameplayScreensHandler.ExitVehicle set, OnEnable restores the walking setup. The static
 * CurrentVehicle exposes the entered vehicle's transform to other scripts.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
public class ControlVehicleCharacter : MonoBehaviour
{
    public GameObject  MainCam;
    public GameObject[] Machines;//0 for Excavation|1 for RoadRoller|2 for Truck|3 for LevelerRipper
    public GameObject  RCCCanvas;
    public GameObject  JoystickCharacter;
    public GameObject  ExitButton;
    /// <summary>
    /// It is static so other classes can read it, and it is set only by a matching branch in
    /// EnterInVehicle; nothing here clears it.
    /// </summary>
    public static Transform  CurrentVehicle;
    public GameObject  ExcavationControl, LevelingControl, TruckControl, VehicleControl;
    public GameObject  VehicleEntranceButton;
    public GameObject MainArrowObject;

    private GameObject GamePlayObj;
    /// <summary>
    /// This holds the entrance trigger the character is inside, or null after leaving it;
    /// EnterInVehicle reads its parent's name.
    /// </summary>
    private GameObject VehicleEntrance;
    void OnEnable()
    {
        // OnEnable runs on every activation, but it only undoes the driving setup when the static
        // exit flag is set; it does nothing at scene start while that flag is false.
        if (GameplayScreensHandler.ExitVehicle)
        {
            MainCam.GetComponent<SmoothFollow>().enabled = true;
            MainCam.GetComponent<RCC_Camera>().enabled = false;
            JoystickCharacter.SetActive(true);
            RCCCanvas.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Entrance")
        {
            VehicleEntrance = other.gameObject;
            VehicleEntranceButton.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)//If Collider Exit 
    {
        if (other.gameObject.tag == "Entrance")
        {
            VehicleEntrance = null;
            VehicleEntranceButton.SetActive(false);
        }
    }
    /// <summary>
    /// This needs VehicleEntrance to be set by OnTriggerEnter, or the first parent lookup throws.
    /// Each branch compares the parent's name exactly, so a renamed vehicle matches nothing.
    /// RoadRoller activates no extra control panel.
    /// </summary>
    public void EnterInVehicle()
    {
        ExitButton.SetActive(true);
        VehicleEntranceButton.SetActive(false);

        if (VehicleEntrance.transform.parent.name == "Excavator")
        {
            CurrentVehicle = VehicleEntrance.transform.parent;
            // The camera follows the Machines slot rather than the entered transform, so both must
            // be the same object for the view to track the vehicle being driven.
            MainCam.GetComponent<RCC_Camera>().playerCar = Machines[0].transform;

            JoystickCharacter.SetActive(false);
            RCCCanvas.SetActive(true);
            VehicleEntrance.transform.parent.GetComponent<RCC_CarControllerV3>().enabled = true;

            ExcavationControl.SetActive(true);
            // The arrow is hidden and the task arrow is shown only when the arrow is visible and
            // this vehicle's task flag in PlayerPrefs is 1.
            if(MainArrowObject.activeInHierarchy && PlayerPrefs.GetInt("ExcavationTask") ==1)
            {
                MainArrowObject.SetActive(false);
                 GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskArrowEnable();
            }
        }
        if (VehicleEntrance.transform.parent.name == "RoadRoller")
        {
            CurrentVehicle = VehicleEntrance.transform.parent;
            MainCam.GetComponent<RCC_Camera>().playerCar = Machines[1].transform;

            JoystickCharacter.SetActive(false);
            RCCCanvas.SetActive(true);
            VehicleEntrance.transform.parent.GetComponent<RCC_CarControllerV3>().enabled = true;
            if (MainArrowObject.activeInHierarchy && PlayerPrefs.GetInt("RollerTask") == 1)
            {
                MainArrowObject.SetActive(false);
                GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskArrowEnable();
            }
        }

        if (VehicleEntrance.transform.parent.name == "Truck")
        {
            CurrentVehicle = VehicleEntrance.transform.parent;
            MainCam.GetComponent<RCC_Camera>().playerCar = Machines[2].transform;

            JoystickCharacter.SetActive(false);
            RCCCanvas.SetActive(true);
            VehicleEntrance.transform.parent.GetComponent<RCC_CarControllerV3>().enabled = true;

            TruckControl.SetActive(true);
        }

        if (VehicleEntrance.transform.parent.name == "LevelerRipper")
        {
            CurrentVehicle = VehicleEntrance.transform.parent;
            MainCam.GetComponent<RCC_Camera>().playerCar = Machines[3].transform;

            JoystickCharacter.SetActive(false);
            RCCCanvas.SetActive(true);
            VehicleEntrance.transform.parent.GetComponent<RCC_CarControllerV3>().enabled = true;

            LevelingControl.SetActive(true);
            if (MainArrowObject.activeInHierarchy && (PlayerPrefs.GetInt("RippingTask") == 1 || PlayerPrefs.GetInt("LevelingTask") == 1))
            {
                MainArrowObject.SetActive(false);
                GameObject.Find("GamePlaySceneHandler").GetComponent<GameplayScreensHandler>().TaskArrowEnable();
            }
        }
        // These lines run even when no name matched, so the character is still hidden and the
        // vehicle camera takes over; they mirror what OnEnable reverses.
        gameObject.SetActive(false);
        MainCam.GetComponent<SmoothFollow>().enabled = false;
        MainCam.GetComponent<RCC_Camera>().enabled = true;
    }
}
