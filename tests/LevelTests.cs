/*
 * Plays the level scene through the host's typed commands and checks its rules, from the zombie
 * count and season set-up to rescues, records, prompts and moving objects. Each test begins with
 * StartLevel, which stores season and difficulty in ApplicationModel, loads scene 2 and runs one
 * frame, so objects made at level start already exist.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads the OsmsgText label, where the level shows its prompts and end-of-level text.
    /// </summary>
    private static string Message => Get<Text>("OsmsgText").text;

    /// <summary>
    /// Together with later tests: difficulty 0 and 1 each give 5 zombies, 2 gives 10 and 3 gives
    /// 15.
    /// </summary>
    [Theory]
    [InlineData(0, 5)]
    [InlineData(3, 15)]
    public void ALevelHasFiveZombiesADifficultyLevel(int difficulty, int zombies)
    {
        StartLevel(0, difficulty);
        Assert.Equal(zombies, GameObject.FindGameObjectsWithTag("Zombie").Length);
        Assert.Equal("Rescued: 0/" + zombies, Get<Text>("ZombiesRescuedText").text);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void TheSeasonPicksThePlayerTheSnowTheWaterAndTheShootButton(int season)
    {
        CalcClosestObjectBurn level = StartLevel(season, 1);
        // Only the player at the season's index is active; season 1 alone shows the snow, enables
        // the water collider and hides the grow-season objects.
        Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == season), level.playerTemplate.Select(player => player.activeSelf));
        Assert.Equal(season == 1, level.snowEffect.activeSelf);
        Assert.Equal(season != 1, level.growSeasonObjects.activeSelf);
        Assert.Equal(season == 1, Get<MeshCollider>("WaterPlane").enabled);
        ShootButtonScript shoot = Get<ShootButtonScript>("ShootButton");
        Assert.Same(shoot.buttonTexture[season], shoot.GetComponent<GUITexture>().texture);
    }

    [Fact]
    public void LeavingThePlayAreaTurnsThePlayerBack()
    {
        StartLevel(0, 1);
        // Twelve frames after each move the player is at the asserted point: (700, -5, 300) ends
        // at (595, 10, 300), and (100, 1, -50) ends at (315, 1, 15).
        Run("move PlayerSummer 700 -5 300", "frames 12");
        Assert.Equal("Turn Back!", Message);
        Assert.Equal(new Vector3(595, 10, 300), Host.Find("PlayerSummer").transform.position);
        Run("move PlayerSummer 100 1 -50", "frames 12");
        Assert.Equal(new Vector3(315, 1, 15), Host.Find("PlayerSummer").transform.position);
    }

    [Fact]
    public void ReachingTheBoxGivesAOneMinuteBonus()
    {
        StartLevel(0, 1);
        DateTime start = ApplicationModel.lastGameStartingTime;
        // Box and player start about 2.2 units apart; a start time one minute later makes the
        // measured time a minute shorter.
        Run("move BatBoxOne(Clone) 450 300 300", "move PlayerSummer 451 300 302", "frames 12");
        Assert.StartsWith("Time shift spell found!", Message);
        Assert.Equal(start.AddMinutes(1), ApplicationModel.lastGameStartingTime);
    }

    [Fact]
    public void TheGiftOMeterGrowsAsAZombieComesNearer()
    {
        StartLevel(0, 1);
        GUITexture meter = Get<GUITexture>("GiftOMeterIndicatorRed");
        // With every zombie parked far off, the bar is 1 high; the zombie Host finds, moved to z
        // 500 and then z 300, raises it to 150 and then 200.
        foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Zombie"))
        {
            zombie.transform.position = new Vector3(1800, 20, 1000);
        }
        Run("frames 12");
        Assert.Equal(1, meter.pixelInset.height);
        Run("move Zombie(Clone) 450 1 500", "frames 12");
        Assert.Equal(150, meter.pixelInset.height);
        Run("move Zombie(Clone) 450 1 300", "frames 12");
        Assert.Equal(200, meter.pixelInset.height);
    }

    /// <summary>
    /// The extra half second keeps the truncated elapsed time whole: 3725.5 s gives 3725, shown as
    /// 62 mins 5 secs, and a start 60.5 s ahead gives -60, still a new record but shown as a dash.
    /// </summary>
    [Theory]
    [InlineData(-3725.5, 3725, "62 mins 5 secs")]
    [InlineData(60.5, -60, "-")]
    public void TheLastRescueEndsTheLevelAndStoresTheRecord(double startOffsetSeconds, int seconds, string shown)
    {
        StartLevel(1, 2);
        // Nine rescues leave the Medium1 slot at -1; only the tenth, at season 1 and difficulty 2,
        // fills it.
        for (int i = 1; i < 10; i++)
        {
            Run("send Level RegisterZombieRescued");
        }
        Assert.Equal(-1, ApplicationModel.recordTimeSecsMedium1);
        ApplicationModel.lastGameStartingTime = DateTime.Now.AddSeconds(startOffsetSeconds);
        Run("send Level RegisterZombieRescued");
        Assert.Equal("Rescued: 10/10", Get<Text>("ZombiesRescuedText").text);
        Assert.Equal("Congratulations!\nYou rescued all the Zombies in " + shown + "\nNew Record!\n\n\n", Message);
        Assert.Equal(seconds, ApplicationModel.recordTimeSecsMedium1);
        Assert.Contains("recordTimeSecsMedium1#" + seconds, File.ReadAllLines(RecordsFile));
    }

    [Fact]
    public void ASlowerTimeKeepsTheEarlierRecord()
    {
        StartLevel(0, 1);
        // A stored 30 s beats this 100 s run, so there is no New Record line, the slot keeps 30
        // and no file is written.
        ApplicationModel.recordTimeSecsEasy = 30;
        ApplicationModel.lastGameStartingTime = DateTime.Now.AddSeconds(-100.5);
        Run(Enumerable.Repeat("send Level RegisterZombieRescued", 5).ToArray());
        Assert.Equal("Congratulations!\nYou rescued all the Zombies in 1 min 40 secs\n\n\n", Message);
        Assert.Equal(30, ApplicationModel.recordTimeSecsEasy);
        Assert.False(File.Exists(RecordsFile));
    }

    [Fact]
    public void AZombifiedRescueLowersTheCount()
    {
        StartLevel(0, 1);
        Run("send Level RegisterZombieRescued", "send Level RegisterZombieRescued", "send Level RegisterZombified");
        Assert.Equal("Rescued: 1/5", Get<Text>("ZombiesRescuedText").text);
    }

    [Fact]
    public void EscapeOrBackAsksToQuitAndTheButtonsAnswer()
    {
        CalcClosestObjectBurn level = StartLevel(0, 1);
        // Escape opens the prompt with both buttons; false answers Continue! and hides them, a tap
        // at (40, 432) reopens the prompt, and true loads scene 0.
        Run("key Escape");
        Assert.Equal("Quit game?", Message);
        Assert.True(level.playButton.gameObject.activeSelf && level.exitButton.gameObject.activeSelf);
        Run("send Level EndGameHandler false");
        Assert.Equal("Continue!", Message);
        Assert.False(level.playButton.gameObject.activeSelf || level.exitButton.gameObject.activeSelf);
        Run("tap 40 432");
        Assert.Equal("Quit game?", Message);
        Run("send Level EndGameHandler true");
        Assert.Equal(0, Host.level);
    }

    [Fact]
    public void ALevelMessageClearsOnceItsTimeHasPassed()
    {
        StartLevel(0, 1);
        Run("key Escape", "send Level EndGameHandler false", "wait 0.7");
        Assert.Equal("", Message);
    }

    [Fact]
    public void ASentBoxReachesItsTargetAndStops()
    {
        StartLevel(0, 1);
        Transform box = Host.Find("BatBoxOne(Clone)").transform;
        // The box starts 20 units short and is exactly on target after half a second; moved away
        // later, it stays put, so it has stopped.
        Run("move BatBoxOne(Clone) 1780 20 1000");
        box.GetComponent<GiftBoxBehaviour>().SendBoxToPosition(new Vector3(1800, 20, 1000));
        Run("wait 0.5");
        Assert.Equal(new Vector3(1800, 20, 1000), box.position);
        Run("move BatBoxOne(Clone) 1700 20 1000", "frames 3");
        Assert.Equal(new Vector3(1700, 20, 1000), box.position);
    }

    [Fact]
    public void SnowMakesItsFlakesAndDropsThemAgainFromAbove()
    {
        StartLevel(1, 1);
        // Flake0 to Flake9 get masses 0.01 to 0.10 and drag from 1 to 4; a flake moved below y 0
        // comes back between y 30 and 34.
        Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<GameObject>().Count(go => go.name.StartsWith("Flake")));
        for (int i = 0; i < 10; i++)
        {
            Rigidbody flake = Get<Rigidbody>("Flake" + i);
            Assert.Equal((i + 1) / 100f, flake.mass);
            Assert.InRange(flake.drag, 1, 4);
        }
        Run("move Flake3 200 -1 20");
        Assert.InRange(Host.Find("Flake3").transform.position.y, 30, 34);
    }

    [Fact]
    public void JumpDownHoldsOnlyWhileInsideTheJumpTrigger()
    {
        StartLevel(0, 1);
        Animator animator = Get<Animator>("PlayerSummer");
        // Entering JumpTrigger sets JumpDown even while the player leaves WaterPlane; it is false
        // again once the player has left the trigger and re-entered WaterPlane.
        Run("enter PlayerSummer JumpTrigger", "leave PlayerSummer WaterPlane");
        Assert.True(animator.GetBool("JumpDown"));
        Run("leave PlayerSummer JumpTrigger", "enter PlayerSummer WaterPlane");
        Assert.False(animator.GetBool("JumpDown"));
    }
}
