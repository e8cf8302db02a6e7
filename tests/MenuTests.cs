/*
 * Drives the menu scene, loaded as scene 0 before each test, through the host's typed commands: o
 * toggles summer and winter, taps pick a character's season or a difficulty, p saves a screenshot,
 * Escape asks to quit and the screen width sets the scaling flags. Outcomes are read from
 * Host.level, ApplicationModel's shared fields and the logged console text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    public MenuTests()
    {
        Host.Load(0);
    }

    [Fact]
    public void OSwitchesBetweenSummerAndWinter()
    {
        Run("key o");
        AssertLandscape(winter: true);
        Run("key o");
        AssertLandscape(winter: false);
    }

    private static void AssertLandscape(bool winter)
    {
        // Each landscape has its own two terrain layers, tree atlas and rock texture.
        string[] splats = winter ? new[] { "Ice-0100", "Ground_01winter" } : new[] { "Ground_02", "Ground_01" };
        Assert.Equal(splats, Get<Terrain>("Terrain").terrainData.splatPrototypes.Select(s => s.texture.name));
        Assert.Equal(winter ? "Atlas1winter" : "Atlas1summer", Get<Renderer>("Tree1").material.mainTexture.name);
        Assert.Equal(winter ? "Rock1winter" : "Rock1", Get<Renderer>("Rock2").material.mainTexture.name);
        Assert.Equal(winter, Host.Find("Snowy").activeSelf);
        Assert.Equal(!winter, Host.Find("Pumkin").activeSelf);
        // Wizard stays hidden in both landscapes, and the three difficulty buttons are found by
        // paths from the root.
        Assert.False(Host.Find("Wizard").activeSelf);
        Assert.All(new[] { "EasyButton", "MediumButton", "HardButton" }, button => Assert.NotNull(GameObject.Find("/" + button)));
    }

    [Theory]
    [InlineData(300, "Pumkin", 0)]
    [InlineData(400, "Snowy", 1)]
    [InlineData(500, "Wizard", 2)]
    public void ATapOnACharacterPicksItsSeason(int x, string character, int season)
    {
        // Starting from another season, (season + 1) % 3, makes the later assertion prove that the
        // tap set it.
        ApplicationModel.season = (season + 1) % 3;
        Run("tap " + x + " 240");
        Assert.Equal(season, ApplicationModel.season);
        Assert.Equal(new Vector3(197, 8, 5), Host.Find(character).transform.position);
        Assert.Single(new[] { "Pumkin", "Snowy", "Wizard" }, name => Host.Find(name).activeSelf);
    }

    [Fact]
    public void ATouchOnACharacterPokesItFromAnyDistanceButPicksItOnlyWithin25Units()
    {
        // Snowy, moved out to z 50, is still hit and logged, yet the season stays 0.
        Run("move Snowy 197 8 50", "tap 400 240");
        Assert.Contains("Hit Snowy", Log);
        Assert.Equal(0, ApplicationModel.season);
    }

    [Theory]
    [InlineData(200, 1, "Play Easy!")]
    [InlineData(400, 2, "Play Medium!")]
    [InlineData(600, 3, "Play Hard!")]
    public void ADifficultyButtonSetsItAndLoadsLevel2(int x, int difficulty, string logged)
    {
        // In summer the tap loads nothing; after o switches to winter, the same tap sets the
        // difficulty, logs it and loads scene 2.
        Run("tap " + x + " 48");
        Assert.Equal(0, Host.level);
        Run("key o", "tap " + x + " 48");
        Assert.Equal(difficulty, ApplicationModel.difficulty);
        Assert.Contains(logged, Log);
        Assert.Contains("OnScreenMessage: Loading...", Log);
        Assert.Equal(2, Host.level);
    }

    [Fact]
    public void PlayStoresTheSeasonAndLoadsLevel2ButPlay0LoadsNothing()
    {
        // Play with 0 loads nothing; Play with 2 in winter stores difficulty 2 and season 1.
        Run("send Menu Play 0");
        Assert.Equal(0, Host.level);
        Run("key o", "send Menu Play 2");
        Assert.Equal(2, ApplicationModel.difficulty);
        Assert.Equal(1, ApplicationModel.season);
        Assert.Contains("OnScreenMessage: Loading...", Log);
        Assert.Equal(2, Host.level);
    }

    [Fact]
    public void JumpSetsHardAndLoadsLevel2()
    {
        Run("frames 1");
        // With Buttons disabled, the jump still sets difficulty 3 and loads scene 2; with Menu
        // disabled, in the last test, it loads scene 1.
        Get<StartingSceneButtonsScript>("Buttons").enabled = false;
        Run("jump");
        Assert.Equal(3, ApplicationModel.difficulty);
        Assert.Equal(2, Host.level);
    }

    [Fact]
    public void PCapturesAScreenshotAndEscapeQuits()
    {
        Run("key p");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot1.png")));
        Assert.False(Application.quitRequested);
        Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Theory]
    [InlineData(1280, true, false)]
    [InlineData(800, false, false)]
    [InlineData(480, false, true)]
    public void TheScreenWidthSetsTheScalingFlags(int width, bool scaleDouble, bool scale075)
    {
        // Width 1280 sets scaleDouble, 800 sets neither flag and 480 sets scale075, all at height
        // 720.
        Run("screen " + width + " 720", "frames 1");
        Assert.Equal(scaleDouble, ApplicationModel.scaleDouble);
        Assert.Equal(scale075, ApplicationModel.scale075);
    }

    [Fact]
    public void ATapOnButtonsOrJumpLoadsLevel1()
    {
        Run("frames 1");
        Get<StartingSceneScript>("Menu").enabled = false;
        // A tap at (50, 50) loads nothing; one at (720, 432) loads scene 1.
        Run("tap 50 50");
        Assert.Equal(0, Host.level);
        Run("tap 720 432");
        Assert.Equal(1, Host.level);
        Host.Load(0);
        Get<StartingSceneScript>("Menu").enabled = false;
        Run("jump");
        Assert.Equal(1, Host.level);
    }
}
