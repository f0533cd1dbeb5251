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
        Assert.Equal(100, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable));
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
    }

    [Fact]
    public void ALineThatCannotBeReadSaysWhyAndTheRunGoesOn()
    {
        Run("jump", "wait x", "wait 1");
        Assert.Contains("cannot read 'jump': unknown command", Log);
        Assert.Contains("cannot read 'wait x'", Log);
        Assert.Equal(Engine.FrameStep * 30, Time.time, 3);
    }

    [Fact]
    public void ASendReachesOnlyWhatAScenesButtonSends()
    {
        Engine.LoadScene("MenuScene");
        Run("send MenuPageHandler OnUnlockAllSucceded");
        Play(2);
        Run("send GamePlayManager ChangeCoinCount 100000");
        Assert.Contains("not sent: no button of the scenes sends MenuPageHandler OnUnlockAllSucceded", Log);
        Assert.Equal((1, 100), (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels), PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable)));
    }

    [Fact]
    public void ATapReachesOnlyAShownButtonAndTheBackKeyGoesThrough()
    {
        Play(2);
        Run("tap RemoveJoint", "tap UnityBackButton");
        Assert.Contains("not tapped: no RemoveJoint is shown", Log);
        Assert.Equal(eGAME_STATE.INGAME_EXIT, GlobalVariables.mGameState);
    }

    [Fact]
    public void AScriptsExceptionInATapIsPrintedAndTheRunGoesOn()
    {
        Play(2);
        Engine.Set(GamePlayManager.Instance, "_pausePage", null);
        Run("tap Pause", "wait 1");
        Assert.Matches(@"> tap Pause\n[^>]*NullReferenceException[^>]*> wait 1", Log);
    }
}
