/*
 * Runs xUnit facts on GameTest: each loads a scene or calls Play, passes command strings to Run,
 * then checks the loaded scene, the Log text and the PlayerPrefs coin and unlocked-level counts.
 * Sends and taps that match no button are expected to be logged and skipped.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheProgramOpensOnTheLoadingPageAndReachesTheMenu()
    {
        Engine.LoadScene("LoadingScene");
        Run("wait 3");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        // A first start should leave 100 coins and one unlocked level.
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
    }

    [Fact]
    public void ASendReachesOnlyWhatAScenesButtonSends()
    {
        Engine.LoadScene("MenuScene");
        Run("send MenuPageHandler OnUnlockAllSucceded");
        Play(2);
        Run("send GamePlayManager ChangeCoinCount 100000");
        Assert.Contains("not sent: no button of the scenes sends MenuPageHandler OnUnlockAllSucceded", Log);
        // Neither send changed the counts, which are still one level and 100 coins.
        Assert.Equal((1, 100), (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels), PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable)));
    }

    [Fact]
    public void ATapReachesOnlyAShownButtonAndTheBackKeyGoesThrough()
    {
        Play(2);
        Run("tap RemoveJoint", "tap UnityBackButton");
        Assert.Contains("not tapped: no RemoveJoint is shown", Log);
        // The back-button tap is not skipped, so the game state becomes INGAME_EXIT.
        Assert.Equal(eGAME_STATE.INGAME_EXIT, GlobalVariables.mGameState);
    }
}
