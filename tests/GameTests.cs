/*
 * Plays the game end to end through Program.Run, typing the commands a player would send, and
 * checks scene indexes, texts, saved times and object state. Begin destroys every object and
 * clears PlayerPrefs before Program.Begin loads a fresh menu; static state such as the stub
 * leaderboards is not cleared, so the board tests use different boards. At 0.02 s a frame, 50
 * frames are one second, which ties frame counts to the asserted timer values. A scene switch
 * happens at the end of one frame and Start runs on the next, hence the many "keys 1" and "keys
 * 2".
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static void Begin()
    {
        // Destroy ignores the keep flag, so objects kept across scene loads go too, and the first
        // Frame of Program.Begin removes them before building the menu.
        Engine.objects.ForEach(UnityEngine.Object.Destroy);
        PlayerPrefs.DeleteAll();
        Program.Begin();
    }

    static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    static string Text(string name) => Program.Find(name).GetComponent<TextMeshProUGUI>().text;

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();

    [Fact]
    public void MenuOpensEachLevelShowsTheBestTimesAndResetsThem()
    {
        Begin();
        string[] loads = { "LoadOne", "LoadTwo", "LoadThree", "LoadFour", "LoadFive", "LoadSix", "LoadSeven", "LoadEight" };
        for (int i = 0; i < 8; i++)
        {
            // The Escape frame must bring the menu back, because the next pass clicks its
            // LevelManager.
            Type("click LevelManager " + loads[i], "keys 1");
            Assert.Equal(i + 1, Scene);
            Type("keys 1 Escape");
        }
        // These are set before the new menu's first frame, which is what brings them into the Best
        // texts.
        PlayerPrefs.SetFloat("Level3", 12.5f);
        PlayerPrefs.SetFloat("Gauntlet", 80);
        Type("keys 1");
        Assert.Equal("12.5", Text("Level3Best"));
        Assert.Equal("80", Text("GauntletBest"));
        Type("click LevelManager ResetScore");
        Assert.Equal("0", Text("Level3Best"));
        Assert.Equal("0", Text("GauntletBest"));
    }

    [Fact]
    public void FieldOfViewIsShownKeptAndTakenByTheLevelCamera()
    {
        Begin();
        Type("set FovSlider 70.4");
        Assert.Equal("70", Text("FovValue"));
        // One frame switches to the level and the second starts its objects, after which the
        // camera's field of view is read.
        Type("click MenuController ApplyFov", "click LevelManager LoadOne", "keys 2");
        Assert.Equal(70.4f, Camera.main.fieldOfView);
        Type("keys 1 Escape", "keys 1", "set FovSlider 20", "click MenuController ApplyFov", "click LevelManager LoadOne", "keys 2");
        Assert.Equal(45, Camera.main.fieldOfView);
    }

    [Fact]
    public void LevelTimesARunAndKeepsOnlyTheBestTime()
    {
        Begin();
        // Fifty frames after the load read 1.00; 200 frames of RightArrow are enough to reach the
        // WinCondition at x 40 and save a time between 1 and 4 s.
        Type("click LevelManager LoadOne", "keys 1", "keys 50");
        Assert.Equal("1.00", Text("Timer"));
        Type("keys 200 RightArrow");
        float best = PlayerPrefs.GetFloat("Level1");
        Assert.InRange(best, 1, 4);
        Type("keys 50");
        Assert.Equal(best.ToString("F"), Text("Timer"));
        Type("keys 1 R", "keys 100", "keys 200 RightArrow");
        Assert.True(float.Parse(Text("Timer")) > best);
        Assert.Equal(best, PlayerPrefs.GetFloat("Level1"));
    }

    [Fact]
    public void CountdownKeepsTheTimeTakenAndRestartsWhenItRunsOut()
    {
        Begin();
        Type("click LevelManager LoadTwo", "keys 1", "keys 50");
        Assert.Equal("59.00", Text("Timer"));
        // 50 + 2960 frames are 60.2 s, past the 60 s countdown, so a reading above 59 can only
        // follow a restart.
        Type("keys 2960");
        Assert.True(float.Parse(Text("Timer")) > 59);
        Type("keys 200 RightArrow");
        Assert.InRange(PlayerPrefs.GetFloat("Level2"), 1, 4);
    }

    [Fact]
    public void PlayerRunsStopsJumpsAndWallJumpsWithTheCameraFollowing()
    {
        Begin();
        Type("click LevelManager LoadOne", "keys 1", "keys 20 RightArrow");
        PlayerControls player = Find<PlayerControls>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Assert.InRange(body.velocity.x, 9, 11);
        Type("keys 40");
        Assert.Equal(0, body.velocity.x);
        Assert.True(Camera.main.transform.position.x > 2);
        Type("keys 1 Space", "keys 5");
        Assert.True(player.transform.position.y > 1.5f);
        Type("keys 60", "keys 80 LeftArrow", "keys 10 Space LeftArrow", "keys 20");
        Assert.True(player.onWallLeft && body.velocity.y < 0);
        Assert.Equal(2, body.gravityScale);
        Type("keys 1 Space");
        Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
    }

    [Fact]
    public void LevelPiecesBoostOpenMoveAndTheThreatStopsOnceWon()
    {
        Begin();
        Type("click LevelManager LoadOne", "keys 2", "keys 45 RightArrow");
        PlayerControls player = Find<PlayerControls>();
        Assert.Equal(20, player.maxSpeed);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Door");
        Transform platform = Program.Find("MovingPlatform").transform;
        float lowest = 20;
        float highest = 20;
        // Only the first 80 frames hold RightArrow; every frame records the platform's x to check
        // that it gets within 0.2 of both end points, 18 and 24.
        for (int i = 0; i < 250; i++)
        {
            Type(i < 80 ? "keys 1 RightArrow" : "keys 1");
            lowest = System.Math.Min(lowest, platform.position.x);
            highest = System.Math.Max(highest, platform.position.x);
        }
        Assert.True(lowest < 18.2f && highest > 23.8f);
        Assert.Equal(10, player.maxSpeed);
        Transform threat = Find<RisingThreat>().transform;
        float height = threat.position.y;
        Type("keys 50");
        Assert.Equal(height, threat.position.y);
    }

    [Fact]
    public void RisingThreatRestartsTheLevelWhenItReachesThePlayer()
    {
        Begin();
        Type("click LevelManager LoadThree", "keys 3300");
        // With the player idle, the threat rises for about 66 s to above y -2; a timer under 3 s
        // after 100 more frames (2 s) shows the level restarted.
        Assert.True(Find<RisingThreat>().transform.position.y > -2);
        Type("keys 100");
        Assert.True(float.Parse(Text("Timer")) < 3);
    }

    [Fact]
    public void GauntletPlaysTheLevelsInARowAndShowsTheSplits()
    {
        Begin();
        Type("click GauntletManager CreateGauntlet", "keys 1", "keys 120 RightArrow");
        for (int level = 2; level <= 8; level++)
        {
            Assert.Equal(level, Scene);
            // Ten idle frames are 0.2 s, so each level lasts just over that before T, which the
            // 0.2 to 0.5 range for level2Time relies on.
            Type("keys 10", "keys 1 T");
        }
        Type("keys 1");
        GauntletManager gauntlet = Find<GauntletManager>();
        Assert.Equal(9, Scene);
        Assert.Equal("Level 2: " + gauntlet.level2Time, Text("Level2Data"));
        Assert.InRange(gauntlet.level2Time, 0.2f, 0.5f);
        Assert.Equal("Total: " + gauntlet.gauntletTimer, Text("FinalData"));
        Assert.Equal(gauntlet.gauntletTimer, PlayerPrefs.GetFloat("Gauntlet"));
        Type("click GauntletMenu LoadMenu", "keys 2");
        Assert.Equal(0, Scene);
        Assert.Equal(gauntlet.gauntletTimer.ToString(), Text("GauntletBest"));
    }

    [Fact]
    public void EscapeInALevelLeavesTheGauntlet()
    {
        Begin();
        Type("click GauntletManager CreateGauntlet", "keys 5", "keys 1 Escape", "keys 1");
        Assert.Equal(0, Scene);
        Assert.False(Find<GauntletManager>().timerOn);
    }

    [Fact]
    public void SubmittedBestTimeStandsOnTheLevelBoard()
    {
        Begin();
        Type("click LevelManager LoadOne", "keys 1", "keys 200 RightArrow", "keys 1 Escape", "keys 1");
        Type("set Level1BoardName Ann", "click Level1Board SubmitScore");
        Assert.Equal("Ann", Text("Level1BoardName1"));
        Assert.Equal(PlayerPrefs.GetFloat("Level1").ToString("F2"), Text("Level1BoardScore1"));
        Assert.Equal("", Text("Level1BoardName2"));
    }

    [Fact]
    public void BoardReadsBackTheTimesSentFastestFirst()
    {
        Begin();
        Type("set Level2BoardTime 12.35", "set Level2BoardName Bob", "click Level2Board SubmitScore");
        Type("set Level2BoardTime 9.5", "set Level2BoardName Cat", "click Level2Board SubmitScore");
        // The stub sorts by ascending score, so the faster time comes first; the empty third row
        // joins as two empty strings, hence the two trailing spaces.
        Assert.Equal("Cat 9.50 Bob 12.35  ", string.Join(" ", new[] { 1, 2, 3 }.SelectMany(row => new[] { Text("Level2BoardName" + row), Text("Level2BoardScore" + row) })));
    }

    [Fact]
    public void LevelEightOpenedFromTheMenuKeepsItsBestAndIgnoresT()
    {
        Begin();
        // The first of the 150 frames loads level 8; T afterwards must leave the scene at 8 when
        // level 8 was opened from the menu.
        Type("click LevelManager LoadEight", "keys 150 RightArrow", "keys 1 T", "keys 1");
        Assert.Equal(8, Scene);
        Assert.InRange(PlayerPrefs.GetFloat("Level8"), 1, 4);
    }
}
