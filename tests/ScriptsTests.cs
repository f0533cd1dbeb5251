/*
 * Runs single game scripts inside real scenes. Play(n) or Engine.LoadScene sets up the scene, Run
 * and Engine.Frame advance time, and the tests read transforms, renderers, private fields through
 * Get, and the harness Log. Near compares vectors by distance rather than exact equality, and
 * Shown treats an object as visible whenever it is not on the invisible layer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts beside the menu and the game, each in the scene where the example places it.</summary>
public class ScriptsTests : GameTest
{
    /// <summary>
    /// The failure message holds both vectors, because a distance alone does not show the direction
    /// of the miss.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);

    /// <summary>
    /// Visibility here comes from the layer, not from activeSelf or a renderer.
    /// </summary>
    static bool Shown(GameObject go) => go.layer != GlobalVariables.iInvisibleLayer;

    [Fact]
    public void TheEnemyChasesThePlayerAndOnceDefeatedIsBackAtItsSpawn25UnitsAway()
    {
        Play(1);
        var enemy = Find("World/Enemy").GetComponent<EnemyAI>();
        var player = Find("Tractor").transform;
        float Distance() => Vector3.Distance(player.position, enemy.transform.position);
        float start = Distance();
        Run("wait 5");
        // In five seconds the enemy must close more than 10 units of its starting distance.
        Assert.True(Distance() < start - 10, "the enemy did not chase: " + Distance());

        enemy._defeatMe = true;
        float before = 0;
        // Steps one frame at a time, for up to 600 frames. The distance is recorded before each
        // frame, so "before" is the distance on the frame where _defeatMe turned false.
        for (int i = 0; i < 600 && enemy._defeatMe; i++)
        {
            before = Distance();
            Engine.Frame();
        }
        Assert.False(enemy._defeatMe);
        Assert.True(before >= 25, "back before 25 units: " + before);
        // The enemy ends at its spawn point, (0, 0, 30).
        Near(new Vector3(0, 0, 30), enemy.transform.position);
    }

    [Fact]
    public void AnimalsTakeTheirCapacityAndCrossFadeARandomIdleClipAtARandomSpeed()
    {
        Play(1);
        var animals = Engine.Live().Where(g => g.GetComponent<AnimalAIHandler>() != null).ToList();
        Assert.NotEmpty(animals);
        foreach (var animal in animals)
        {
            var handler = animal.GetComponent<AnimalAIHandler>();
            var animation = animal.GetComponent<Animation>();
            string crossFade = animal.name + ": cross-fade to ";
            // Single requires exactly one cross-fade line per animal, so each animal picks its
            // idle clip once.
            string clip = Log.Split('\n').Single(l => l.StartsWith(crossFade)).Substring(crossFade.Length);
            // Hens hold 10 and every other animal holds 50.
            Assert.Equal(handler.mAnimal == eLOADER.Hen ? 10 : 50, handler.mi_AnimalCapacity);
            Assert.Contains(clip, Get<AnimationClip[]>(handler, "_IdleClips").Select(c => c.name));
            // The clip's playback speed is drawn between 0.5 and 1.5.
            Assert.InRange(animation[clip].speed, 0.5f, 1.5f);
        }
    }

    [Fact]
    public void AMouseDragMovesTheMenuBackgroundAndAStepOutOfRadiusTwoIsDropped()
    {
        Engine.LoadScene("MenuScene");
        var background = Find("Background").transform;
        // One drag from (1280, 800) to (0, 0) moves the background by (-0.5, -0.5).
        Run("wait 1", "mouse down 1280 800", "mouse drag 0 0", "mouse up 0 0");
        Near(new Vector3(-0.5f, -0.5f, 0), background.position);
        for (int i = 0; i < 2; i++)
            Run("mouse down 1280 800", "mouse drag 0 0", "mouse up 0 0");
        // Two more drags move it only once more. A further step would take it to (-1.5, -1.5),
        // about 2.12 from the origin, so that step is dropped.
        Near(new Vector3(-1, -1, 0), background.position);
    }

    [Fact]
    public void TheMapIndicatorSitsAtTheCombinersOffsetDividedByTheMapDistance()
    {
        Play(3);
        var combiner = Find("Combiner1").transform;
        var indicator = Find("CombinerIndicator").transform;
        // Three seconds of driving in the changed vehicle leave the combiner at x 40 with z past
        // 30.
        Run("tap ChangeVehicle", "drive 1 0", "wait 3", "drive 0 0", "tap Maps", "wait 0.1");
        Assert.Equal(40, combiner.position.x, 2);
        Assert.True(combiner.position.z > 30);
        // The indicator's x and y are the combiner's x and z divided by 20, with z fixed at 1; for
        // example, x 40 gives 2.
        Near(new Vector3(combiner.position.x / 20, combiner.position.z / 20, 1), indicator.localPosition);
    }

    [Fact]
    public void OnLevelOneTheGuideArrowTurnsWithThePlowersSpotAndHidesWithinFiveUnits()
    {
        Play(1);
        var arrow = Find("GuideArrow");
        var guide = arrow.GetComponent<LookAtDestination>();
        var target = Get<GameObject>(guide, "mg_ParkingBase");
        // On level 1 the guide's target is its third destination.
        Assert.Same(guide._destinations[2], target);
        Assert.Equal("PlowerPosL1", target.name);
        // The arrow's forward matches the unit vector from the target to the arrow.
        Near((arrow.transform.position - target.transform.position).normalized, arrow.transform.forward);
        Assert.True(arrow.GetComponent<Renderer>().enabled);

        Run("drive 1 0", "wait 5.3", "drive 0 0", "wait 0.1");
        // After 5.3 s of driving the arrow is 3 to 5 units from the target, and its renderer is
        // off.
        Assert.InRange(Vector3.Distance(arrow.transform.position, target.transform.position), 3, 5);
        Assert.False(arrow.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void InstructionsShowTheirOneButtonHintCentredAndCloseHidesThePanel()
    {
        Engine.LoadScene("GamePlay");
        Run("wait 0.5", "tap OkButton");
        var panel = Find("Instruction");
        var text = Find("Instruction/InstructionText").GetComponent<GUIText>();
        var hints = new[] { "ChangeControlsHint", "ChangeVehicleHint", "ShopHint", "FuelHint", "PauseHint" }.Select(h => Find("Instruction/" + h)).ToArray();
        Assert.True(Shown(panel));
        Assert.Equal("Tap to Change Controls", text.text);
        Assert.Equal(TextAlignment.Center, text.alignment);
        Assert.Equal(new[] { true, false, false, false, false }, hints.Select(Shown));
        // "show" writes the current state to the log; OkButton must be the only button listed.
        Run("show");
        Assert.Contains("buttons: OkButton", Log);

        Run("tap OkButton");
        Assert.Equal(new[] { false, true, false, false, false }, hints.Select(Shown));
        // After the fifth hint, the next tap shows the left-aligned welcome text with no hint, and
        // the tap after that hides the panel and clears the text.
        Run("tap OkButton", "tap OkButton", "tap OkButton", "tap OkButton");
        Assert.StartsWith("Welcome Farmer", text.text);
        Assert.Equal(TextAlignment.Left, text.alignment);
        Assert.DoesNotContain(hints, Shown);
        Run("tap OkButton");
        Assert.False(Shown(panel));
        Assert.False(Shown(Find("Instruction/OkButton")));
        Assert.Equal("", text.text);
    }

    [Fact]
    public void TheBackgroundTextureIsSizedFromTheLayoutToTheScreen()
    {
        // The screen size is restored in finally, so later tests keep the 1280 by 800 size even if
        // an assertion fails.
        Engine.SetScreen(640, 400);
        try
        {
            Engine.LoadScene("MenuScene");
            Run("wait 0.1");
            // The inset fills the whole 640 by 400 screen from the origin.
            Assert.Equal(new Rect(0, 0, 640, 400), Find("BackgroundTexture").GetComponent<GUITexture>().pixelInset);
        }
        finally
        {
            Engine.SetScreen(1280, 800);
        }
    }

    [Fact]
    public void ThePlayButtonFadesToAQuarterWhilePressedEvenIfLetGoElsewhere()
    {
        Engine.LoadScene("MenuScene");
        var texture = Find("MenuPage/Play").GetComponent<GUITexture>();
        // The press is over Play, and dragging away keeps the alpha at 0.25 while held; releasing
        // anywhere sets it to 0.5.
        Run("wait 1", "mouse down 300 270", "mouse drag 10 10");
        Assert.Equal(0.25f, texture.color.a);
        Run("mouse up 10 10");
        Assert.Equal(0.5f, texture.color.a);
    }

    [Fact]
    public void TheCombinersIndicatorSwapsItsTextureEveryHalfSecond()
    {
        Play(1);
        var material = Find("Combiner1/IndicatorLight").GetComponent<Renderer>().material;
        var swaps = new System.Collections.Generic.List<(float, string)>();
        // Each texture change is recorded over 90 frames, with the time it happened.
        for (int i = 0; i < 90; i++)
        {
            var before = material.mainTexture;
            Engine.Frame();
            if (material.mainTexture != before)
                swaps.Add((Time.time, material.mainTexture.name));
        }
        Assert.True(swaps.Count >= 5);
        for (int i = 1; i < swaps.Count; i++)
        {
            Assert.NotEqual(swaps[i - 1].Item2, swaps[i].Item2);
            // Consecutive swaps alternate textures and lie 0.5 to 0.55 s apart, allowing one frame
            // of lag past the half second.
            Assert.InRange(swaps[i].Item1 - swaps[i - 1].Item1, 0.5f, 0.55f);
        }
    }

    [Fact]
    public void TheMoreGamesBadgeCyclesItsSpritesAndLoopsItsTweens()
    {
        Engine.LoadScene("MenuScene");
        var badge = Find("MoreGamesBadge");
        var flip = Find("MoreGamesBadge/BadgeFlip").transform;
        var icon = Find("MoreGamesBadge/MGIcon").transform;
        var spark = Find("MoreGamesBadge/Spark1").transform;
        var arrow = Find("MoreGamesBadge/BadgeArrow").transform;
        var badgeSprites = new System.Collections.Generic.List<string>();
        var frames = new System.Collections.Generic.List<string>();
        // The minimum and maximum seeds lie outside the expected ranges, so the first frame
        // replaces them.
        float flipMin = 1, flipMax = 0, iconMin = 1, sparkMinX = 9, sparkMaxX = -9, arrowMinX = 9;
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            string b = badge.GetComponent<SpriteRenderer>().sprite?.name, f = Find("MoreGamesBadge/BadgeFrames").GetComponent<SpriteRenderer>().sprite?.name;
            // Only changes are recorded, so each list is the order of distinct sprites shown.
            if (b != null && badgeSprites.LastOrDefault() != b) badgeSprites.Add(b);
            if (f != null && frames.LastOrDefault() != f) frames.Add(f);
            flipMin = System.Math.Min(flipMin, flip.localScale.y);
            flipMax = Mathf.Max(flipMax, flip.localScale.y);
            iconMin = System.Math.Min(iconMin, icon.localScale.x);
            sparkMinX = System.Math.Min(sparkMinX, spark.position.x);
            sparkMaxX = Mathf.Max(sparkMaxX, spark.position.x);
            arrowMinX = System.Math.Min(arrowMinX, arrow.position.x);
        }
        Assert.Equal(new[] { "Badge1", "Badge2", "Badge3", "Badge0" }, badgeSprites);
        // In 150 frames the badge passes once through Badge1 to Badge3 and back to Badge0, while
        // the frames cycle from 1 to 4 and then 0 and repeat.
        Assert.Equal(new[] { "Frame1", "Frame2", "Frame3", "Frame4", "Frame0", "Frame1", "Frame2", "Frame3", "Frame4" }, frames);
        Assert.Equal(0, flipMin, 2);
        Assert.Equal(1, flipMax, 2);
        Assert.Equal(0.7f, iconMin, 2);
        // The spark swings from 1.18 below to 1.13 above an x of 2.
        Assert.Equal(2 - 1.18f, sparkMinX, 2);
        Assert.Equal(2 + 1.13f, sparkMaxX, 2);
        Assert.InRange(arrowMinX, 0.9f, 0.95f);
    }

    [Fact]
    public void MoreGamesScalesInFromFourFifthsOneTweenAtATime()
    {
        Engine.LoadScene("MenuScene");
        var button = Find("MenuPage/MoreGames");
        Run("wait 1", "mouse down 480 190");
        // Pressing scales the button down into the 0.8 to 0.9 range at once.
        Assert.InRange(button.transform.localScale.x, 0.8f, 0.9f);
        Run("mouse up 480 190", "wait 0.2", "mouse down 480 190");
        // A second press while it is scaling adds no second tween, so only one iTween component is
        // left.
        Assert.Single(button.GetComponentsInChildren<iTween>());
        Run("mouse up 480 190", "wait 0.4");
        // After release and 0.4 s, the button is back at full scale and no tween remains.
        Near(Vector3.one, button.transform.localScale);
        Assert.Empty(button.GetComponentsInChildren<iTween>());
    }

    [Fact]
    public void TheDailyBonusPopUpSlidesInSelectsItsPageAndSlidesOut()
    {
        Engine.LoadScene("MenuScene");
        var popUp = Find("DailyBonusPopUp").transform;
        // Ten seconds lets the first-entry intro finish and give touch back before DailyBonus is
        // tapped.
        Run("wait 10", "tap DailyBonus");
        // Straight after the tap the pop-up is at x -1; one second later it is centred, and Close
        // slides it to x 1 within 0.6 s.
        Near(new Vector3(-1, 0, 0), popUp.localPosition);
        Run("wait 1", "show");
        Near(Vector3.zero, popUp.localPosition);
        Assert.Contains("menu page: DailyBonus", Log);
        Run("tap Close", "wait 0.6");
        Near(new Vector3(1, 0, 0), popUp.localPosition);
    }

    [Fact]
    public void TheLogoTouchAnimationShrinksToHalfThenEndsOnItsOwnScaleAndReportsIt()
    {
        Engine.LoadScene("MenuScene");
        float least = 2;
        // Over 18 frames the logo's x scale falls to about 1, half of its resting 2, and then
        // returns to (2, 2, 1) and logs its completion message.
        for (int i = 0; i < 18; i++)
        {
            Engine.Frame();
            least = System.Math.Min(least, Find("Logo").transform.localScale.x);
        }
        Assert.Equal(1, least, 1);
        Near(new Vector3(2, 2, 1), Find("Logo").transform.localScale);
        Assert.Contains("On Aniamtiuon Complete", Log);
    }

    [Fact]
    public void TheFlagTurnsToFaceTheCameraAndKeepsFacingItWhileTheTractorDrives()
    {
        Play(1);
        var flag = Find("World/Flag").transform;
        var camera = Camera.main.transform;
        Run("drive 1 0", "wait 2");
        // After two seconds of driving, the flag faces mostly along -z and points straight at the
        // camera.
        Assert.True(flag.forward.z < -0.9f);
        Near((camera.position - flag.position).normalized, flag.forward);
    }

    [Fact]
    public void TheMenuMusicSurvivesTheLoadOfTheGame()
    {
        Engine.LoadScene("MenuScene");
        var music = Find("MenuMusic");
        Run("scene GamePlay", "wait 0.1");
        // The same object is still there after the game scene loads, so it is not destroyed with
        // the menu.
        Assert.Same(music, Find("MenuMusic"));
    }

    [Fact]
    public void ASavedMuteSilencesTheMenuAtStartAndItsButtonShowsSoundOn()
    {
        // A saved 1 mutes the listener at start, and the button shows the SoundOn texture, the
        // same pairing the menu's Sound tap produces.
        PlayerPrefs.SetInt(GlobalVariables.sSound, 1);
        Engine.LoadScene("MenuScene");
        Assert.Equal(0, AudioListener.volume);
        var button = Engine.Live().Single(g => g.name == "Sound").GetComponent<GUITexture>();
        Assert.Equal("SoundOn", button.texture.name);
    }

    [Fact]
    public void AShareWhileLoggedOutLogsInThenSharesAndTheLabelsFollowTheLogin()
    {
        Play(1);
        var button = Engine.Live().Single(g => g.name == "FBLoginButton");
        // Entering the plower's joint trigger brings up Share. Tapping it while logged out must
        // log in and then share, in that order, after the tap.
        Run("enter Tractor Plower/JointTrigger", "wait 2", "tap Share", "wait 1");
        Assert.True(FB.IsLoggedIn);
        var log = Log.Substring(Log.IndexOf("> tap Share"));
        Assert.Matches(@"Facebook: logged in[^\n]*\nFacebook: shared the level result", log);
        Assert.Equal("Share It", Get<TextMesh>(button.GetComponent<FBLoginButton>(), "LoginText").text);
        // Once logged in, the label reads "Share It" and the button itself is hidden.
        Assert.False(button.activeSelf);

        Run("scene MenuScene", "wait 0.1", "show");
        // Back in the menu the login label reads "Disconnect". A mouse down logs out, and the last
        // logged line then shows "Connect".
        Assert.Contains("FBLoginText: \"Disconnect\"", Log);
        Run("send FBLoginButton OnMouseDown", "wait 0.6", "show");
        Assert.False(FB.IsLoggedIn);
        Assert.EndsWith("FBLoginText: \"Connect\"", Log.TrimEnd());
    }

    [Fact]
    public void OnTheMenuALoginKeepsAButtonWithReferenceButtonsShown()
    {
        Engine.LoadScene("MenuScene");
        var button = Find("FBLoginButton").GetComponent<FBLoginButton>();
        // Not active by default, but given a reference button, the login button must stay active
        // after a login on the menu.
        button.ShouldBeActive = false;
        button.RefBtn = new[] { Find("Logo") };
        Run("send FBLoginButton OnMouseDown", "wait 0.6");
        Assert.True(FB.IsLoggedIn && button.gameObject.activeSelf);
    }
}
