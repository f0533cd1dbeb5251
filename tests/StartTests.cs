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
}
