/*
 * Exercises the loading scene through the GameTest harness. Each test loads "LoadingScene",
 * advances simulated time with Run scripts, and checks the visible progress text, the bar width,
 * the dot animations and which scene ends up loaded. Tests reach the page through PlayerPrefs,
 * GlobalVariables, Engine.Set and the harness Log, which each test reads after its own steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    /// <summary>
    /// The object is looked up again on every access, so it always refers to the instance in the
    /// scene loaded most recently.
    /// </summary>
    static LoadingPage Page => Find("LoadingPage").GetComponent<LoadingPage>();

    [Fact]
    public void AfterTwoSecondsTheTargetLoadsWithTheBarAndTextFollowingItsProgress()
    {
        Engine.LoadScene("LoadingScene");
        // The support click comes at 1.9 s, while the page is still in LoadingScene and can
        // receive the message.
        Run("wait 1.9", "send LoadingPage OnSupportButtonClick");
        Assert.Contains("Application.OpenURL: mailto:", Log);
        var bar = Find("ProgressBar").GetComponent<GUITexture>();
        var seen = new List<string>();
        // This takes at most 12 samples, 0.01 s apart. The loop stops as soon as the scene
        // changes, so the last sample is the last frame still in LoadingScene.
        for (int frame = 0; frame < 12 && Application.loadedLevelName == "LoadingScene"; frame++)
        {
            seen.Add(Find("LoadingText").GetComponent<GUIText>().text + " " + bar.pixelInset.width);
            Run("wait 0.01");
        }
        // Distinct drops repeated samples, so only the order of the states is checked. The bar
        // width is four times the shown percent: 33% gives 132 and 66% gives 264.
        Assert.Equal(new[] { "Loading 0% 0", "Loading 33% 132", "Loading 66% 264" }, seen.Distinct());
        Assert.Equal("MenuScene", Application.loadedLevelName);
        // The target scene must be in place before 2.2 s of simulated time.
        Assert.True(Time.time < 2.2f);
    }

    [Fact]
    public void WithNoTargetThePageStaysAtZero()
    {
        // With an empty target name, four seconds of waiting neither changes the scene nor moves
        // the text off 0%.
        GlobalVariables.sSceneToBeLoaded = string.Empty;
        Engine.LoadScene("LoadingScene");
        Run("wait 4");
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("Loading 0%", Find("LoadingText").GetComponent<GUIText>().text);
    }

    [Fact]
    public void TheResetVariantLoadsNothingClearsTheIntroFlagAndStepsTheDots()
    {
        PlayerPrefs.SetInt("ISFromLoadingPage", 1);
        Engine.LoadScene("LoadingScene");
        // The flag is set straight after the load, before any frame is waited, so the page runs
        // its reset variant from its first update.
        Engine.Set(Page, "IsRestMenuAnimation", true);
        var dots = new List<string>();
        Run("wait 0.5");
        for (int second = 0; second < 6; second++)
        {
            // The first sample comes 0.01 s after the half-second wait and the rest one second
            // apart. The expected text gains a dot each second and wraps back to plain "Loading"
            // after three dots.
            Run(second == 0 ? "wait 0.01" : "wait 1");
            dots.Add(Find("LoadingString").GetComponent<GUIText>().text);
        }
        Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading", "Loading." }, dots);
        // The default of 1 passed to GetInt means a missing key would also fail, so a 0 shows the
        // key was actually written as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ISFromLoadingPage", 1));
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    [Fact]
    public void TheSpinnerTurnsEveryFrameAndCyclesOneToThreeDots()
    {
        Engine.LoadScene("LoadingScene");
        var text = Find("Spinner/SpinnerText").GetComponent<TextMesh>();
        var dots = new List<string>();
        // The text is sampled every half second; it gains one dot per sample and wraps from three
        // dots back to one.
        for (int half = 0; half < 4; half++)
        {
            Run("wait 0.5");
            dots.Add(text.text);
            // After the first half second, the z angle must be 360 - 15 * 3 degrees. With xUnit's
            // precision argument of 1, the comparison is rounded to one decimal place.
            if (half == 0)
                Assert.Equal(360 - 15 * 3, Find("Spinner").transform.eulerAngles.z, 1);
        }
        Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading." }, dots);
    }
}
