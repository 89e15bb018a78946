using UnityEngine;

/// <summary>
/// Saves the level count, unlocks the buttons below "UnlockedLevelsCount" (at least the first) and
/// starts the chosen level.
/// </summary>
public class LevelSelectionHandler : MonoBehaviour
{
    public LevelSelectionButton[] LevelButtons;

    void Start()
    {
        PlayerPrefs.SetInt("TotalLevels", LevelButtons.Length);
        if (PlayerPrefs.GetInt("UnlockedLevelsCount") < 1)
        {
            PlayerPrefs.SetInt("UnlockedLevelsCount", 1);
        }
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            if (i < PlayerPrefs.GetInt("UnlockedLevelsCount"))
            {
                LevelButtons[i].UnlockButton();
            }
            else
            {
                LevelButtons[i].LockButton();
            }
        }
    }

    public void LevelButtonPressed(int level)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
        MASHApplication.LoadLevel("Gameplay");
    }
}
