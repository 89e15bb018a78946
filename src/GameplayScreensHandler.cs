/*
 * Runs one gameplay level. Start shows only the level picked by the SelectedLevel preference,
 * resets the stage flags kept in PlayerPrefs, and points the task arrow at the markers. Work moves
 * through fixed stages: markers, excavation, leveling, ripping and rolling, each active while its
 * PlayerPrefs flag is 1. TaskChecker, scheduled 1.5 seconds after DropMarker, advances each stage
 * whose condition holds and calls TaskSetter to show the next prompt, while TaskArrowEnable points
 * at the current work spot. The rolling stage ends in LevelDidCompleted, which slows time and
 * opens the card or complete screen. The remaining handlers swap per-vehicle control panels, and
 * the static methods reach the screens through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScreensHandler : MonoBehaviour
{

    /// <summary>
    /// Set in Start; the static screen methods all go through it, so they work only once a handler
    /// has started in the loaded scene.
    /// </summary>
    public static GameplayScreensHandler Instance = null;

    //Screens
    public GameObject PauseScreen;
    /// <summary>
    /// Together with PauseScreen, these are looked up by scene object name in Start when left empty
    /// in the Inspector; RandomCardScreen has no such fallback and must be assigned.
    /// </summary>
    public GameObject GCScreen;
    public GameObject GFScreen;
    public GameObject RandomCardScreen;


    //players
    public GameObject Character;

    //vehicles
    public GameObject[] Vehicles;

    //Mark Objects
    public GameObject[] MarkerPointsObj;

    //Levels
    public GameObject[] Levels;

    //markers
    public GameObject Markers;


    //controlpannel
    public GameObject CharacterControl;
    /// <summary>
    /// Work panels for each vehicle; MoveCarControl is the driving panel, and the handlers below
    /// show either it or one work panel, never both.
    /// </summary>
    public GameObject ExcavatorControl1;
    public GameObject ExcavatorControl2;
    public GameObject TruckControl;
    public GameObject LevelRipControl;
    public GameObject MoveCarControl;

    //ButtonPannel
    public GameObject ExcavationButton;
    /// <summary>
    /// Buttons that switch from driving to a vehicle's work panel; each is hidden while its panel
    /// is shown and when the character exits that vehicle.
    /// </summary>
    public GameObject TruckButton;
    public GameObject MovingVehicleButton;
    public GameObject LevelRiprringButton;


    //Task
    public Text TaskText;
    /// <summary>
    /// These static flags are set from outside this class and survive scene reloads, because
    /// statics are not reset when a scene loads; Start clears the End flags for each level.
    /// </summary>
    public static bool Pick = false;
    public static bool Drop = false;
    public static bool ExitVehicle = false;
    public static bool LevelingEnd = false;
    public static bool RollingEnd = false;
    public static bool RippingEnd = false;
    /// <summary>
    /// The Confirm flags are set once per stage and never cleared here, so each TaskSetter call
    /// replays every reached stage in order.
    /// </summary>
    bool MarkersConfirm = false;
    bool ExcavationConfirm = false;
    bool RippingConfirm = false;
    bool LevelingConfirm = false;
    bool RoadRollerConfirm = false;
    /// <summary>
    /// ArrowTask marks the current work spot, ArrowVehicle the next machine to board.
    /// </summary>
    public GameObject ArrowTask;
    public GameObject ArrowVehicle;
    public GameObject TaskImage;
    /// <summary>
    /// When true, completing the level first shows RandomCardScreen, and the complete screen waits
    /// for GiftDidGivenNonStatic.
    /// </summary>
    public bool GiveCardOnLevelComplete = false;

    /// <summary>
    /// Arrow heights above their targets: 8 units over vehicles and the level's Exit points, 4 over
    /// the markers and the excavation area.
    /// </summary>
    Vector3 offset = new Vector3(0, 8, 0);
    Vector3 offsetTask = new Vector3(0, 4, 0);

    /// <summary>
    /// Counts marker points that hold a marker during one TaskChecker pass; it is reset to 0 after
    /// each pass.
    /// </summary>
    int countMarkers = 0;
    /// <summary>
    /// The excavation task finishes when this reaches exactly 4; being static, it survives a
    /// scene reload, so Start resets it for each level.
    /// </summary>
    public static int DigCount = 0;

    void Start ()
    {
        Instance = this;
        //If the screens are not assigned then locate them at runtime
        if(PauseScreen==null)
        {
            // GameObject.Find only returns active objects, so these screens must be active in the
            // scene for the lookup to succeed.
            PauseScreen = GameObject.Find("PauseScreen");
        }
        if(GCScreen==null)
        {
            GCScreen= GameObject.Find("GameCompleteScreen");
        }
        if (GFScreen == null)
        {
            GFScreen = GameObject.Find("GameFailScreen");
        }


        // Screens start hidden whether they were assigned or found; a screen still null is skipped
        // here.
        if (GCScreen != null)
        {
            GCScreen.SetActive(false);
        }
        if (PauseScreen != null)
        {
            PauseScreen.SetActive(false);
        }
        if (GFScreen != null)
        {
            GFScreen.SetActive(false);
        }

        // Hides every level, then shows the chosen one; SelectedLevel reads as 0 when the key is
        // absent and must be a valid index into Levels.
        for (int i = 0; i < Levels.Length; i++)
        {         
            Levels[i].SetActive(false);           
        }

        Levels[PlayerPrefs.GetInt("SelectedLevel")].SetActive(true);                                                //Set the selected level

        //Set Tasks
        PlayerPrefs.SetInt("ExcavationTask", 0);
        // Only the marker stage starts active; each later stage is switched on by TaskChecker when
        // the one before it finishes.
        PlayerPrefs.SetInt("MarkerSet", 1);
        PlayerPrefs.SetInt("LevelingTask", 0);
        PlayerPrefs.SetInt("RippingTask", 0);
        PlayerPrefs.SetInt("RollerTask", 0);
        DigCount = 0;
        LevelingEnd = RippingEnd = RollingEnd = false;


        TaskImage.SetActive(true);                                                                                  //Enable this text at the start of the game to perform 1st task.
        TaskText.text = "Go To Markers point to set Markers on given target";
        // Invoke calls by method name, so renaming DisableText would leave the prompt showing with
        // no error.
        Invoke("DisableText",4);

        // The selected level needs a child named MarkerObjPos; Transform.Find returns null without
        // it and reading its position throws.
        Markers.transform.position = Levels[PlayerPrefs.GetInt("SelectedLevel")].transform.Find("MarkerObjPos").position;       //Set the position of the Markers baside the Task 1st area.
        ArrowTask.SetActive(true);
        ArrowTask.transform.position = Markers.transform.position + offsetTask;

        // After 3 seconds every vehicle's driving controller is turned off, so no vehicle drives
        // until another script turns its controller back on.
        Invoke("DeActiveControl", 3.0f);
    }

    public void PauseButtonPressed()
    {
        // Time is slowed to a hundredth rather than stopped, so scheduled Invokes and physics
        // still advance very slowly; the ad shows only when the screen was hidden, so repeated
        // presses do not show it again.
        Time.timeScale = 0.01f;
        if(PauseScreen.activeSelf==false)
        {
            PauseScreen.SetActive(true);
            AdInitializer.ShowGamePausedAdd();
        }
    }

    public void ResumeButtonPressed()
    {
        // Normal speed is restored even when the pause screen was already hidden.
        Time.timeScale = 1.0f;
        if(PauseScreen.activeSelf==true)
        {
            PauseScreen.SetActive(false);
        }
    }

    
    public static void LevelDidCompleted()
    {
        // Time is slowed on both paths; with the card enabled, the complete screen and level
        // unlock wait until the gift is given.
        Time.timeScale = 0.01f;
        if(Instance.GiveCardOnLevelComplete)
        Instance.RandomCardScreen.SetActive(true);
        else 
        ShowLevelCompleteScreen();
    }

    public static void ShowLevelCompleteScreen()
    {
        // The guard keeps repeat calls from unlocking a second level or showing a second ad.
        if (Instance.GCScreen.activeSelf == false)
        {
            int levelsunlocked = PlayerPrefs.GetInt("UnlockedLevelsCount");
            int selectedlevel = PlayerPrefs.GetInt("SelectedLevel");
            int totallevels = PlayerPrefs.GetInt("TotalLevels");
            // Unlocks one more level only when the newest unlocked level was played and another
            // exists: with 3 unlocked of 5, finishing index 2 raises the count to 4 while
            // finishing index 1 leaves it; on index 4 of 5 it stays at 5.
            if (selectedlevel + 1 == levelsunlocked && selectedlevel + 1 < totallevels)
            {
                PlayerPrefs.SetInt("UnlockedLevelsCount", levelsunlocked + 1);
            }

            Instance.GCScreen.SetActive(true);
            AdInitializer.ShowGameCompleteScreenAdd();
        }
    }

    /// <summary>
    /// Instance wrappers let Inspector-wired UI events call the static methods, since persistent
    /// UnityEvent calls need an instance target.
    /// </summary>
    public void LevelDidCompletedNonStatic()
    {
        LevelDidCompleted();
    }

    public void GiftDidGivenNonStatic()
    {
        Debug.Log("Gift Did Given Non Static");
        RandomCardScreen.SetActive(false);
        ShowLevelCompleteScreen();
    }
    public void LevelDidFailedNonStatic()
    {
        LevelDidFailed();
    }

    public static void LevelDidFailed()
    {
        // Unlike completion, time is slowed only when the fail screen was not yet showing.
        if (Instance.GFScreen.activeSelf == false)
        {
            Instance.GFScreen.SetActive(true);
            Time.timeScale = 0.01f;
            AdInitializer.ShowGameFaillScreenAdd();
        }
    }

    public void RestartButtonPressed()
    {
        // Time.timeScale survives scene loads, so it is reset before reloading; the reload runs
        // Start again, which resets all stage flags.
        Time.timeScale = 1.0f;
        MASHApplication.LoadLevel("Gameplay");
    }

    public void HomeButtonPressed()
    {
        Time.timeScale = 1.0f;
        MASHApplication.LoadLevel("LevelSelection");
        AdInitializer.ShowBackToMainMenuScreenAdd();
    }

    public void NextLevelButtonPressed()
    {
        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");
        int totalLevels = PlayerPrefs.GetInt("TotalLevels");
        // Moves to the next index only below the last one; on the last level (index 4 of 5) the
        // same level is replayed.
        if (selectedLevel < totalLevels-1)
        {
            PlayerPrefs.SetInt("SelectedLevel", (selectedLevel + 1));
        }
        RestartButtonPressed();
    }

    public void PickMarker()
    {
         Pick = true;
    }

    public void DropMarker()
    {
        Drop = true;
        // This is the only place in this class that schedules TaskChecker; the 1.5 second delay is
        // in scaled time, so it waits far longer while paused.
        Invoke("TaskChecker", 1.5f);
    }

    public void ExitCharacter()
    {
        // Branches on the current vehicle's object name, so names must match exactly; each vehicle
        // needs a child named Exit where the character reappears.
        ExitVehicle = true;    
        if (ControlVehicleCharacter.CurrentVehicle.name == "Excavator")
        {
            Character.transform.position = ControlVehicleCharacter.CurrentVehicle.Find("Exit").position;
            Character.SetActive(true);
            // Turning off the controller stops the empty vehicle from being driven.
            ControlVehicleCharacter.CurrentVehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
            ExcavationButton.SetActive(false);
            ExcavatorControl1.SetActive(false);
            ExcavatorControl2.SetActive(false);
        }
        else if (ControlVehicleCharacter.CurrentVehicle.name == "RoadRoller")
        {
            // The road roller has no work panel or button, so only the character and controller
            // change.
            Character.transform.position = ControlVehicleCharacter.CurrentVehicle.Find("Exit").position;
            Character.SetActive(true);
            ControlVehicleCharacter.CurrentVehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
        }
        else if (ControlVehicleCharacter.CurrentVehicle.name == "LevelerRipper")
        {
            Character.transform.position = ControlVehicleCharacter.CurrentVehicle.Find("Exit").position;
            Character.SetActive(true);
            ControlVehicleCharacter.CurrentVehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
            LevelRiprringButton.SetActive(false);
            LevelRipControl.SetActive(false);

        }
        else if (ControlVehicleCharacter.CurrentVehicle.name == "Truck")
        {
            Character.transform.position = ControlVehicleCharacter.CurrentVehicle.Find("Exit").position;
            Character.SetActive(true);
            ControlVehicleCharacter.CurrentVehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
            TruckButton.SetActive(false);
            TruckControl.SetActive(false);
        }

        // Runs for any vehicle name; Find only sees active objects, so the exit button must be
        // visible when this is called.
        GameObject.Find("ExitButton").SetActive(false);

    }

    void LateUpdate()
    {
    }

    //Task Checker To Apply The Task 
    public void TaskChecker()
    {

        ////Firstly check whether makers are set or not if yes then enable next task
        if (PlayerPrefs.GetInt("MarkerSet") == 1)
        {
           
            // Each child of the selected level's marker root is a marker point, and a point with
            // more than one child counts as marked; the count matches the child count only when
            // every point qualifies, e.g. 4 of 4, which opens the excavation stage.
            for (int j = 0; j < MarkerPointsObj[PlayerPrefs.GetInt("SelectedLevel")].transform.childCount; j++)
            {
                Debug.Log(MarkerPointsObj[PlayerPrefs.GetInt("SelectedLevel")].transform.GetChild(j).childCount);
                if (MarkerPointsObj[PlayerPrefs.GetInt("SelectedLevel")].transform.GetChild(j).childCount > 1)
                {
                    countMarkers++;

                    Debug.Log("Checking Marks " + countMarkers);

                    // Checked inside the loop, so it triggers on the last qualifying point of a
                    // complete set.
                    if (countMarkers == MarkerPointsObj[PlayerPrefs.GetInt("SelectedLevel")].transform.childCount)
                    {
                        PlayerPrefs.SetInt("ExcavationTask", 1);
                        MarkersConfirm = true;
                        PlayerPrefs.SetInt("MarkerSet", 0);
                      
                        TaskSetter();
                    }
                }
                else
                {
                    MarkersConfirm = false;
                  
                }
            }
            countMarkers = 0;
        }

      ////Excavator Excavation detection
        if (PlayerPrefs.GetInt("ExcavationTask") == 1)
        {

            // Flags are read in order within one pass, so when the marker stage opens above, this
            // block runs at once with DigCount still 0.
            if (DigCount < 4)
            {
                TaskImage.SetActive(true);
                TaskText.text = "Well Done! \n Dig One More Time";
                Invoke("DisableText", 3);
              
            }
            // Exactly 4 digs ends excavation and opens leveling; any other count keeps the arrow
            // on the dig area.
            if (DigCount == 4)
            {
                PlayerPrefs.SetInt("ExcavationTask", 0);
                PlayerPrefs.SetInt("LevelingTask", 1);
              
                ExcavationConfirm = true;
                TaskSetter();

            }
            else
            {
                TaskArrowEnable();
            }
        }

      ////Leveling Detection
        if (PlayerPrefs.GetInt("LevelingTask") == 1)
        {
            // Until the static LevelingEnd flag is true, the arrow stays on the leveling area; the
            // ripping and rolling blocks below follow the same pattern with their own flags.
            if (LevelingEnd)
            {
                Debug.Log("LevelingEnd");
                PlayerPrefs.SetInt("LevelingTask", 0);
                PlayerPrefs.SetInt("RippingTask", 1);
              
                LevelingConfirm = true;
                TaskSetter();
            }
            else
            {
                TaskArrowEnable();
            }
        }

        if (PlayerPrefs.GetInt("RippingTask") == 1)
        {
            if (RippingEnd)
            {
                Debug.Log("RippingEntered");
                PlayerPrefs.SetInt("RippingTask", 0);
                PlayerPrefs.SetInt("RollerTask", 1);
              
                RippingConfirm = true;
                TaskSetter();
            }
            else
            {
                TaskArrowEnable();
            }
        }

        // Finishing rolling leads through TaskSetter to LevelDidCompleted.
        if (PlayerPrefs.GetInt("RollerTask") == 1)
        {
            if (RollingEnd)
            {
                PlayerPrefs.SetInt("RollerTask", 0);
                RoadRollerConfirm = true;
                TaskSetter();
            }
            else
            {
                TaskArrowEnable();
            }
        }
    }
    /// <summary>
    /// Each reached stage's block runs in order, so the last confirmed stage's text and arrow
    /// remain; e.g. after ripping, earlier texts are written and then replaced by the road roller
    /// prompt. The vehicle arrow goes to Vehicles[0] for excavation, Vehicles[3] for leveling and
    /// ripping, and Vehicles[1] for rolling.
    /// </summary>
    private void TaskSetter()
    {
        if (MarkersConfirm)
        {
            TaskImage.SetActive(true);
            TaskText.text = "Well Done!\n Go To Excavator ,drive and clean Marked Areas";
            ArrowTask.SetActive(false);
            ArrowVehicle.SetActive(true);
            ArrowVehicle.transform.position = Vehicles[0].transform.position + offset;
            Invoke("DisableText", 4);
        }

        if (ExcavationConfirm)
        {
            TaskImage.SetActive(true);
            TaskText.text = "Well Done!\n Go To Leveling Machine and level area";
            ArrowTask.SetActive(false);
            ArrowVehicle.SetActive(true);
            ArrowVehicle.transform.position = Vehicles[3].transform.position + offset;
            Invoke("DisableText", 4);
        }
        if (LevelingConfirm)
        {
            TaskImage.SetActive(true);
            TaskText.text = "Well Done!\n Use same Machine and rip the road area by setting ripper downwards";
            ArrowTask.SetActive(false);
            ArrowVehicle.SetActive(true);
            ArrowVehicle.transform.position = Vehicles[3].transform.position + offset;
            Invoke("DisableText", 4);
        }
        if (RippingConfirm )
        {
            TaskImage.SetActive(true);
            TaskText.text = "Well Done! \n Go To RoadRolling Machine ,drive and balance the area";
            ArrowTask.SetActive(false);
            ArrowVehicle.SetActive(true);
            ArrowVehicle.transform.position = Vehicles[1].transform.position + offset;
            Invoke("DisableText", 4);
        }
        if (RoadRollerConfirm)
        {
            LevelDidCompleted();
        }
    }

    void DisableText()
    {
        TaskImage.SetActive(false);
        TaskText.text = " ";
    }



    //Control Settings For Each Vehichle
    //ExcavatorControlScene
    public void ExcavatorControl()
    {
        // MoveCarControlActive reverses this switch from driving to digging.
        MoveCarControl.SetActive(false);
        ExcavatorControl1.SetActive(true);
        ExcavatorControl2.SetActive(true);
        MovingVehicleButton.SetActive(true);
        ExcavationButton.SetActive(false);
        // A kinematic rigidbody is not moved by forces, so the excavator stays put while digging
        // until MoveCarControlActive clears this.
        Vehicles[0].GetComponent<Rigidbody>().isKinematic=true;


    }

    /// <summary>
    /// Unlike the excavator, the truck's rigidbody is left unchanged.
    /// </summary>
    public void DumpTruckControl()
    {
        MoveCarControl.SetActive(false);
        TruckControl.SetActive(true);
        MovingVehicleButton.SetActive(true);
        TruckButton.SetActive(false);

    }

    public void LevelRipperControl()
    {
        MoveCarControl.SetActive(false);
        LevelRipControl.SetActive(true);
        MovingVehicleButton.SetActive(true);
        LevelRiprringButton.SetActive(false);
    }

    public void MoveCarControlActive()
    {
        MoveCarControl.SetActive(true);
        MovingVehicleButton.SetActive(false);


        // Only the occupied vehicle's work panel is hidden and its button restored; other panels
        // keep their state.
        if (ControlVehicleCharacter.CurrentVehicle.name == "Excavator")
        {
            ExcavatorControl1.SetActive(false);
            ExcavatorControl2.SetActive(false);
            ExcavationButton.SetActive(true);
            Vehicles[0].GetComponent<Rigidbody>().isKinematic = false;


        }
        if (ControlVehicleCharacter.CurrentVehicle.name == "Truck")
        {
            TruckControl.SetActive(false);
            TruckButton.SetActive(true);
        }

        if (ControlVehicleCharacter.CurrentVehicle.name == "LevelerRipper")
        {
            LevelRipControl.SetActive(false);
            LevelRiprringButton.SetActive(true);
        }

    }
    
  


    void DeActiveControl()
    {
        for(int i=0; i<Vehicles.Length; i++)
        {
            // Every entry of Vehicles needs an RCC_CarControllerV3 component.
            Vehicles[i].GetComponent<RCC_CarControllerV3>().enabled = false;
        }
        
    }

    //Handle the task arrow manually 
    public void TaskArrowEnable()
    {
        if (PlayerPrefs.GetInt("ExcavationTask") == 1)
        {
            ArrowTask.SetActive(true);
            // The dig area comes from the level's VehicleEnterCheck list, indexed by
            // SelectedLevel, so that list needs an entry for each level index.
            ArrowTask.transform.position = Levels[PlayerPrefs.GetInt("SelectedLevel")].GetComponent<VehicleEnterCheck>().ExcavatorArea[PlayerPrefs.GetInt("SelectedLevel")].transform.position + offsetTask;
        }

        if (PlayerPrefs.GetInt("LevelingTask") == 1)
        {
            ArrowTask.SetActive(true);
            // Leveling and rolling point at the level's Exit child, and ripping at ExitRip; if
            // several flags are 1, the last matching block sets the arrow.
            ArrowTask.transform.position = Levels[PlayerPrefs.GetInt("SelectedLevel")].transform.Find("Exit").position + offset;
        }

        if (PlayerPrefs.GetInt("RippingTask") == 1)
        {
            ArrowTask.SetActive(true);
            ArrowTask.transform.position = Levels[PlayerPrefs.GetInt("SelectedLevel")].transform.Find("ExitRip").position + offset;
        }
        if(PlayerPrefs.GetInt("RollerTask") == 1)
        {
            ArrowTask.SetActive(true);
            ArrowTask.transform.position = Levels[PlayerPrefs.GetInt("SelectedLevel")].transform.Find("Exit").position + offset;
        }
    }






}
