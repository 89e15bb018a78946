// Stand-in for the game's ad network and cross-promotion links: each call prints the ad or page
// that it would show.
using UnityEngine;

public static class AdInitializer
{
    static void Show(string what) => Debug.Log("AdInitializer: " + what);

    public static void ShowGameStartedAdd() => Show("game started ad");
    public static void ShowStartButtonPressAdd() => Show("start button ad");
    public static void ShowGamePausedAdd() => Show("game paused ad");
    public static void ShowGameCompleteScreenAdd() => Show("game complete ad");
    public static void ShowGameFaillScreenAdd() => Show("game fail ad");
    public static void ShowBackToMainMenuScreenAdd() => Show("back to main menu ad");
    public static void ShowCBMoreApps() => Show("more apps ad");
    public static void MoreAppsButtonPress() => Show("more apps page");
    public static void RateUsButtonPress() => Show("rate us page");
    public static void PrivacyPolicyButtonPress() => Show("privacy policy page");
    public static void FBButtonClick() => Show("Facebook page");
    public static void TwitterButtonClick() => Show("Twitter page");
    public static void GPlusButtonClick() => Show("Google+ page");
}
