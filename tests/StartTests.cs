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
}
