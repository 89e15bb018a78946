/*
 * Drives the game through the base class's text commands and asserts on the printed scene state,
 * PlayerPrefs and GameplayScreensHandler statics, covering the flow from level start through
 * marker placing, digging, leveling, ripping and rolling to the complete and fail screens. Each
 * test begins from a fresh start, so flags are set with PlayerPrefs after ToGameplay or before it
 * when the start itself must see them. Several tests call handler methods directly to check that
 * they act only when the matching button is showing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void StartShowsOnlyTheChosenLevelResetsTasksAndPlacesTheMarkers()
    {
        // A stale RollerTask flag is set before the start so the start can be seen to clear it,
        // and two levels are unlocked so Level2 can be chosen.
        PlayerPrefs.SetInt("UnlockedLevelsCount", 2);
        PlayerPrefs.SetInt("RollerTask", 1);
        ToGameplay(2);
        Assert.Contains("Level2 active", Show("Level2"));
        Assert.Contains("Level1 inactive", Show("Level1"));
        Assert.Equal(0, PlayerPrefs.GetInt("RollerTask"));
        Assert.Equal(1, PlayerPrefs.GetInt("MarkerSet"));
        Assert.Contains("text TaskText: Go To Markers point", Show());
        Assert.Contains("Markers active at (4, 1, -4)", Show("Markers"));
        Assert.Contains("RCC_CarControllerV3 enabled=True", Show("Excavator"));

        // After four seconds the task text is gone and the controllers are off; Board relies on
        // this with its own 3.1 second wait.
        Play("wait 4");
        Assert.DoesNotContain("TaskText", Show());
        Assert.Contains("RCC_CarControllerV3 enabled=False", Show("Excavator"));
    }

    [Fact]
    public void PauseSlowsTimeAndResumeUndoesIt()
    {
        ToGameplay();
        Assert.Contains("game paused ad", Play("click PauseButton"));
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Contains("text PauseScreenText: Paused", Show());
        Play("click ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("PauseScreenText", Show());
    }

    [Fact]
    public void MarkersCarriedToEveryPointGiveTheExcavationTask()
    {
        ToGameplay();
        // The character stands three units in front of the markers at (4, 1, -4), which brings up
        // the pick button.
        Play("move Character 4 1 -7 0");
        Assert.Contains("button PickButton", Show());
        Play("click PickButton", "move Character 10 1 -7");
        Assert.Contains("button DropButton", Show());
        // One marker alone leaves ExcavationTask at 0, even after the 1.6 second wait the check
        // needs.
        Play("click DropButton", "wait 1.6");
        Assert.Equal(0, PlayerPrefs.GetInt("ExcavationTask"));

        Play("move Character 6 1 -7", "click PickButton", "move Character 14 1 -7", "click DropButton");
        Assert.Contains("Checking Marks 2", Play("wait 1.6"));
        Assert.Equal(1, PlayerPrefs.GetInt("ExcavationTask"));
        Assert.Equal(2, GameObject.Find("MarkerPoint2").transform.childCount);
        Assert.Contains("Dig One More Time", Show());
    }

    [Fact]
    public void APressActsOnlyWhileThisStepsRayStillShowsItsButton()
    {
        ToGameplay();
        // Called with no pick button showing, so the call must do nothing rather than throw.
        GameplayScreensHandler.Instance.PickMarker();
        Assert.DoesNotContain("Exception", Play("wait 0.1"));

        // The character leaves the drop spot at x = 10 while still holding a marker, so the drop
        // button disappears.
        Play("move Character 4 1 -7 0", "click PickButton", "move Character 10 1 -7", "move Character 6 1 -7");
        Assert.DoesNotContain("DropButton", Show());
        // A direct call here must not drop, so Marker2 keeps no children.
        GameplayScreensHandler.Instance.DropMarker();
        Play("wait 0.1");
        Assert.Equal(0, GameObject.Find("Marker2").transform.childCount);

        // A call at an unrelated spot is also ignored, and returning to x = 10 shows the drop
        // button again, meaning the marker is still held.
        Play("move Character 0 1 -8");
        GameplayScreensHandler.Instance.DropMarker();
        Assert.DoesNotContain("Exception", Play("wait 0.1", "move Character 10 1 -7"));
        Assert.Contains("button DropButton", Show());
    }

    [Fact]
    public void BoardingAVehicleHandsItTheCameraAndExitingLeavesAtItsExitPoint()
    {
        ToGameplay();
        Assert.Contains("button VehicleEntranceButton", Play("wait 3.1", "move Character 2.5 1 -14", "show"));
        Play("click VehicleEntranceButton");
        Assert.Contains("RCC_Camera enabled=True playerCar=Excavator", Show("MainCamera"));
        Assert.Contains("RCC_CarControllerV3 enabled=True", Show("Excavator"));
        Assert.Contains("Character inactive", Show("Character"));

        // With the excavator at (8, 1, 0) the character reappears five units along x, at (13, 1,
        // 0).
        Play("move Excavator 8 1 0", "click ExitButton");
        Assert.Contains("Character active at (13, 1, 0)", Show("Character"));
        Assert.Contains("RCC_CarControllerV3 enabled=False", Show("Excavator"));
        Assert.Contains("SmoothFollow enabled=True", Show("MainCamera"));
        // Once exited, the vehicle reports it is not being driven when moved.
        Assert.Contains("not being driven", Play("move Excavator 0 1 0"));
    }

    [Fact]
    public void ControlPanelsSwitchForEachVehicleAndBackToDriving()
    {
        ToGameplay();
        Board(0);
        Play("click ExcavationButton");
        // The excavation panel makes the body kinematic; going back to driving clears that.
        Assert.Contains("isKinematic=True", Show("Excavator"));
        Assert.Contains("ExcavatorControl1 active", Show("ExcavatorControl1"));
        Play("click MovingVehicleButton");
        Assert.Contains("isKinematic=False", Show("Excavator"));
        Assert.Contains("button ExcavationButton", Show());

        Play("click ExitButton");
        // Board(2) walks to x = 18.5 and boards the truck.
        Board(2);
        Play("click TruckButton");
        Assert.Contains("TruckControl active", Show("TruckControl"));
        Play("click MovingVehicleButton");
        Assert.Contains("TruckControl inactive", Show("TruckControl"));

        Play("click ExitButton");
        Board(3);
        // The leveler/ripper offers no truck panel, only its own leveling/ripping one.
        Assert.DoesNotContain("TruckButton", Show());
        Play("click LevelRiprringButton");
        Assert.Contains("LevelRipControl active", Show("LevelRipControl"));
        Play("click MovingVehicleButton");
        Assert.Contains("button LevelRiprringButton", Show());
    }

    [Fact]
    public void FourDigsDentTheTerrainAndGiveTheLevelingTaskAndQuitRestoresIt()
    {
        ToGameplay();
        // Only with ExcavationTask set do digs count toward the leveling task.
        PlayerPrefs.SetInt("ExcavationTask", 1);
        Board(0);
        Play("move Excavator 8 1 0");
        for (int dig = 1; dig <= 4; dig++)
        {
            // Each dig pushes the bucket below ground and lifts it out again.
            Play("move Bucket 8 -0.2 3.5", "move Bucket 8 1 3.5");
            // Each dig lowers the lowest height by 0.05 from 0.2: 0.15 after the first, 0.0 after
            // the fourth, checked to three places.
            Assert.Equal(0.2f - 0.05f * dig, Heights().Min(), 3);
            Assert.Equal(dig < 4 ? 0 : 1, PlayerPrefs.GetInt("LevelingTask"));
            Assert.Contains(dig < 4 ? "Dig One More Time" : "Go To Leveling Machine", Show());
            // The wait lets the dig message clear before the next dig.
            Play("wait 4.2");
        }

        // Quitting puts every height back to 0.2.
        Engine.Quit();
        Assert.All(Heights(), h => Assert.Equal(0.2f, h));
    }

    [Fact]
    public void ADigCountsOnlyDuringTheExcavationTask()
    {
        ToGameplay();
        Board(0);
        Play("move Excavator 8 1 0", "move Bucket 8 -0.2 3.5");
        Assert.True(Heights().Min() < 0.2f);
        // The terrain still dents, but without ExcavationTask the count stays 0.
        Assert.Equal(0, GameplayScreensHandler.DigCount);
    }

    [Fact]
    public void TheLevelerRestoresTheHeightsAndReachingExitGivesTheRippingTask()
    {
        ToGameplay();
        PlayerPrefs.SetInt("LevelingTask", 1);
        // One heightmap sample at (8, 2) is dropped to 0 for the leveler to repair.
        Ground.SetHeights(8, 2, new float[,] { { 0 } });
        Board(3);
        Play("move LevelerRipper 8 1 2");
        Assert.All(Heights(), h => Assert.Equal(0.2f, h));
        // Reaching z = 21 ends the leveling step: RippingTask goes to 1 and LevelingTask back to
        // 0.
        Assert.Contains("Next is Ripper", Play("move LevelerRipper 8 1 21"));
        Assert.Equal(1, PlayerPrefs.GetInt("RippingTask"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelingTask"));
    }

    [Fact]
    public void TheJoystickLowersTheRipperWhichRaisesTheTerrainAndExitRipGivesTheRollingTask()
    {
        ToGameplay();
        PlayerPrefs.SetInt("RippingTask", 1);
        Board(3);
        // Four seconds of left joystick rotate the ripper arm down before the input is released.
        Play("click LevelRiprringButton", "joy Horizontal -1", "wait 4", "joy Horizontal 0");
        Assert.Contains("turned (0.1", Show("RipperArm"));
        Play("move LevelerRipper 10 1 6", "wait 0.5");
        // With the arm lowered, driving over the ground raises some heights above 0.2.
        Assert.True(Heights().Max() > 0.2f);
        Assert.Contains("Entered in Ripping", Play("move LevelerRipper 20 1 27"));
        Assert.Equal(1, PlayerPrefs.GetInt("RollerTask"));
        Assert.Contains("Go To RoadRolling Machine", Show());
    }

    [Fact]
    public void FinishTriggersNeedTheOtherTaskFlagAtZero()
    {
        ToGameplay();
        PlayerPrefs.SetInt("LevelingTask", 1);
        PlayerPrefs.SetInt("RippingTask", 1);
        Board(3);
        // With both LevelingTask and RippingTask at 1 neither finish trigger acts: both stay
        // active and no end flag is set.
        Play("move LevelerRipper 8 1 21", "move LevelerRipper 20 1 27");
        Assert.Contains("Exit active", Show("Exit"));
        Assert.Contains("ExitRip active", Show("ExitRip"));
        Assert.False(GameplayScreensHandler.LevelingEnd || GameplayScreensHandler.RippingEnd);
    }

    [Fact]
    public void TheRollerRestoresTheHeightsAndReachingTheExitCompletesTheLevel()
    {
        ToGameplay();
        PlayerPrefs.SetInt("RollerTask", 1);
        // The start clears RollerTask, so after setting it the check is run again by hand to place
        // the arrow.
        GameplayScreensHandler.Instance.TaskChecker();
        Assert.Contains("ArrowTask active at (8, 9, 24)", Show("ArrowTask"));
        // One sample is raised to 0.5 for the roller to flatten.
        Ground.SetHeights(8, 2, new float[,] { { 0.5f } });
        Board(1);
        Play("move RoadRoller 8 1 2");
        Assert.All(Heights(), h => Assert.Equal(0.2f, h));
        // Reaching the exit shows the card screen and clears RollerTask.
        Play("move RoadRoller 14 1 24");
        Assert.Contains("RandomCardScreenText", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("RollerTask"));
    }

    [Fact]
    public void CompleteScreenUnlocksTheNextLevelThenNextStartsIt()
    {
        ToGameplay();
        // The gift button then shows an ad and the complete screen, which raises the unlocked
        // count from 1 to 2.
        GameplayScreensHandler.LevelDidCompleted();
        Assert.Contains("AdInitializer: game complete ad", Play("click GiftButton"));
        Assert.Contains("text GameCompleteScreenText: Level complete", Show());
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelsCount"));
        // The statics are dirtied so the Next click can be seen to reset them.
        GameplayScreensHandler.DigCount = 4;
        GameplayScreensHandler.LevelingEnd = GameplayScreensHandler.RippingEnd = GameplayScreensHandler.RollingEnd = true;
        Play("click NextButton", "wait 0.1");
        Assert.Equal(0, GameplayScreensHandler.DigCount);
        Assert.False(GameplayScreensHandler.LevelingEnd || GameplayScreensHandler.RippingEnd || GameplayScreensHandler.RollingEnd);
        // SelectedLevel holds 1 for level 2, so it counts from zero.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Level2 active", Show("Level2"));

        // Giving up from pause shows the fail screen, restart hides it, and the pause menu's home
        // button returns to level selection.
        Play("click PauseButton");
        Assert.Contains("game fail ad", Play("click GiveUpButton"));
        Assert.Contains("text GameFailScreenText: Level failed", Show());
        Play("click FailRestartButton", "wait 0.1");
        Assert.DoesNotContain("GameFailScreenText", Show());
        Assert.Contains("back to main menu ad", Play("click PauseButton", "click PauseHomeButton", "wait 0.1"));
        Assert.Contains("scene LevelSelection", Show());
    }

    [Fact]
    public void OnlyBeatingTheNewestUnlockedLevelWithALaterOneUnlocks()
    {
        ToGameplay();
        // Each tuple is selected index, unlocked count before, unlocked count expected after; only
        // (0, 1) grows the count, to 2.
        foreach (var (selected, unlocked, after) in new[] { (0, 2, 2), (1, 2, 2), (0, 1, 2) })
        {
            PlayerPrefs.SetInt("SelectedLevel", selected);
            PlayerPrefs.SetInt("UnlockedLevelsCount", unlocked);
            GameplayScreensHandler.ShowLevelCompleteScreen();
            Assert.Equal(after, PlayerPrefs.GetInt("UnlockedLevelsCount"));
            // The complete screen is hidden between cases so each call starts with it closed.
            GameplayScreensHandler.Instance.GCScreen.SetActive(false);
        }
    }

    [Fact]
    public void NextOnTheLastLevelReplaysIt()
    {
        PlayerPrefs.SetInt("UnlockedLevelsCount", 2);
        ToGameplay(2);
        // Level 2 is the newest level here, so Next keeps SelectedLevel at 1 and starts Level2
        // again.
        GameplayScreensHandler.ShowLevelCompleteScreen();
        Play("click NextButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Contains("Level2 active", Show("Level2"));
    }
}
