/*
 * Drives the game end to end through Host. Play begins a run at a scene index, writes the given
 * PlayerPrefs integers, and runs semicolon-separated commands such as wait, click, shoot, hurt,
 * pickup and show. Then continues the same run, so a test can assert between steps. Each test
 * checks the printed text, the active scene's name, or saved values. Tests run one at a time
 * because the engine state they share is static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host's scenes and commands, as a player would.
public class GameTests
{
    // A new run from the given scene with the given saved numbers; returns what the commands printed.
    static string Play(int scene, string commands, params (string key, int value)[] saved)
    {
        // The saved numbers are written after Start, so they are in place before the first command
        // runs.
        Host.Start(scene);
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        return Then(commands);
    }

    static string Then(string commands)
    {
        StringWriter output = new StringWriter();
        // A new writer for each call means the returned string holds only these commands' output,
        // not earlier steps'.
        Console.SetOut(output);
        // Commands run in the order written. An empty string still yields one empty command.
        Array.ForEach(commands.Split(';'), Host.Command);
        return output.ToString();
    }

    // Clears both waves of a mission 1 level and waits for the win dialog.
    const string WinMission1 = "wait 4.1;shoot Terrorist1;shoot Terrorist2;wait 4.1;shoot Terrorist3;shoot Terrorist4;wait 3.1";

    /// <summary>
    /// Read after the commands, so it reflects any scene change they caused.
    /// </summary>
    static string Scene => Engine.Scenes[Engine.ActiveScene].name;

    [Fact]
    public void SplashFillsTheTitleThenOpensTheMainMenu()
    {
        // After two seconds the title must be only partly filled. Five seconds more must land on
        // the main menu.
        Assert.Contains("Title fill 0.", Play(0, "wait 2;show"));
        Then("wait 5");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuSetsUpAdsRatesPlaysAndQuits()
    {
        string shown = Play(1, "wait 0.1;click RateUs;click MoreApps;click Play;wait 0.1");
        Assert.Contains("ads: InitChartBoost", shown);
        // The rating link is built from the application identifier.
        Assert.Contains("open market://details?id=" + Application.identifier, shown);
        Assert.Equal("GunSelection", Scene);
        // Quit is checked in a fresh run, apart from the Play click above.
        Play(1, "wait 0.1;click Quit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void GunShopSellsAGunOnlyForMoreCoinsThanItsPrice()
    {
        // With 100 coins, selecting gun 1 lists Gun1 with its stat bar at 0.7, and Buy stays
        // listed.
        string shown = Play(2, "wait 0.1;click GunButton1;wait 0.1;click Buy;wait 2;show", ("TotalReward", 100));
        Assert.Contains("Gun1\n", shown);
        Assert.DoesNotContain("Gun0", shown);
        Assert.Contains("Stat1 fill 0.7\n", shown);
        Assert.Contains("    Buy\n", shown);
        // Gun 2 costs 200, so a 100-coin buy is refused and the coins stay at 100.
        shown = Then("click GunButton2;wait 0.1;click Buy;wait 0.1;show");
        Assert.Contains("Price \"200\"", shown);
        Assert.Contains("Coins \"100\"", shown);
        // A fresh run with 250 coins buys gun 2: 250 − 200 leaves 50, and Buy is no longer listed.
        shown = Play(2, "wait 0.1;click GunButton2;wait 0.1;click Buy;wait 0.1;show", ("TotalReward", 250));
        Assert.Contains("Coins \"50\"", shown);
        Assert.DoesNotContain("    Buy\n", shown);
        Then("click Select;wait 0.1");
        Assert.Equal("LevelSelection", Scene);
        Play(2, "wait 0.1;click Back;wait 0.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LevelSelectionLocksShowsTargetsSlidesAndPlaysOnlyUnlockedLevels()
    {
        // With levels at 3, Lock3 is shown and Lock2 is not. Level5 shows its kill target but Play
        // stays on this scene. Right slides LeftPanel to x = 640 within 0.25 s.
        string shown = Play(3, "wait 0.1;click Level5;click Play;click Right;wait 0.25;show", ("levels", 3));
        Assert.Contains("Lock3", shown);
        Assert.DoesNotContain("Lock2", shown);
        Assert.Contains("Kill 6 terrorists", shown);
        Assert.Contains("LeftPanel anchored (640, 0, 0)", shown);
        Assert.Equal("LevelSelection", Scene);
        // An unlocked level opens Mission1 and saves its number as currentLevel.
        Then("click Level2;click Play;wait 0.1");
        Assert.Equal(("Mission1", 2), (Scene, PlayerPrefs.GetInt("currentLevel")));
        // With levels at 8, level 7 belongs to Mission2.
        Play(3, "wait 0.1;click Level7;click Play;wait 0.1", ("levels", 8));
        Assert.Equal("Mission2", Scene);
        Play(3, "wait 0.1;click Back;wait 0.1");
        Assert.Equal("GunSelection", Scene);
    }

    [Fact]
    public void MissionCountsDownThenFailsAndAddsItsCoinsOnce()
    {
        // One kill out of four updates the counter while the countdown runs.
        string shown = Play(4, "wait 4.5;shoot Terrorist1;wait 1;show", ("currentLevel", 1));
        Assert.Contains("Kills \"1 / 4\"", shown);
        Assert.Contains("TimerText \"1: 55\"", shown);
        // At 120.5 s in, no dialog has appeared yet. By 123.5 s the failure dialog is up.
        shown = Then("wait 115;show");
        Assert.DoesNotContain("GameOverDialog", shown);
        shown = Then("wait 3;show");
        Assert.Contains("Result sprite levelFailed", shown);
        Assert.Contains("Time \"119 Sec\"", shown);
        // One kill earns 3 coins, and a failed level offers no Next button.
        Assert.Contains("Reward \"3\"", shown);
        Assert.DoesNotContain("Next\n", shown);
        Then("wait 5;click MainMenu;wait 1");
        // Waiting and leaving must not add the reward again, so the total stays 3.
        Assert.Equal(3, PlayerPrefs.GetInt("TotalReward"));
    }

    [Fact]
    public void WavesSlideTheBannerThenBringTheirEnemies()
    {
        // At two seconds the wave banner is still sliding in, and no enemy exists yet.
        string shown = Play(5, "wait 2;show");
        Assert.Contains("WaveBanner anchored (-7.5, 0, 0)", shown);
        Assert.DoesNotContain("Terrorist", shown);
        // Killing both wave-one enemies brings WAVE2 with Terrorist3, but not yet the third wave's
        // Terrorist5.
        shown = Then("wait 2.1;show;shoot Terrorist1;shoot Terrorist2;wait 4.1;show");
        Assert.Contains("WAVE2", shown);
        Assert.Contains("Terrorist3", shown);
        Assert.DoesNotContain("Terrorist5", shown);
    }

    [Fact]
    public void KillsPopUpCoinsAndHeadshotsThenWinTheLevel()
    {
        // Each kill pops coins first. The headshot popup follows between 0.5 and 1 s later.
        string shown = Play(5, "wait 4.1;shoot Terrorist1 head;wait 0.5;show", ("currentLevel", 7), ("levels", 8));
        Assert.Contains("PopUp(Clone) sprite threecoins", shown);
        Assert.DoesNotContain("headshot", shown);
        Assert.Contains("PopUp(Clone) sprite headshot", Then("wait 0.5;show"));
        // The coin popup grows with the wave: three, then six, then nine.
        Assert.Contains("sprite sixcoins", Then("shoot Terrorist2;wait 4.1;shoot Terrorist3;wait 0.1;show"));
        Assert.Contains("sprite ninecoins", Then("shoot Terrorist4;wait 4.1;shoot Terrorist5;wait 0.1;show"));
        Assert.Contains("GameOverDialog", Then("shoot Terrorist6;wait 3.1;show"));
        // Two kills per wave pay 3+3+6+6+9+9 = 36. Clearing level 7 with levels at 8 raises levels
        // to 9.
        Assert.Equal((9, 3 + 3 + 6 + 6 + 9 + 9), (PlayerPrefs.GetInt("levels"), PlayerPrefs.GetInt("TotalReward")));
    }

    [Fact]
    public void PauseFreezesTheCountdownAndTheDialogsLeadOn()
    {
        // Five paused seconds must not move the timer.
        Assert.Contains("TimerText \"1: 39\"", Play(4, "wait 1;click Pause;wait 5;click Resume;wait 0.5;show"));
        Then("click Pause;click PauseRestart;wait 0.5");
        Assert.Contains("TimerText \"1: 40\"", Then("show"));
        Then("click Pause;click PauseMainMenu;wait 0.1");
        // Leaving from pause must set the time scale back to 1.
        Assert.Equal(("GunSelection", 1f), (Scene, Time.timeScale));
        Play(4, WinMission1 + ";click Next;wait 0.1");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void HealthPickupsComeBelowTheThresholdAndAgainOnceAllAreTaken()
    {
        // Losing 40 health spawns nothing. A further 20 spawns two pickups.
        Assert.DoesNotContain("HealthPickup", Play(4, "hurt 40;wait 0.1;show"));
        Assert.Equal(2, Then("hurt 20;wait 0.1;show").Split("HealthPickup(Clone)").Length - 1);
        // After both are taken and 60 more is lost, none is there at 2.9 s, but one appears by 3.1
        // s.
        string shown = Then("pickup HealthPickup(Clone);pickup HealthPickup(Clone);hurt 60;wait 2.9;show");
        Assert.DoesNotContain("HealthPickup", shown);
        Assert.Contains("HealthPickup(Clone)", Then("wait 0.2;show"));
    }

    [Fact]
    public void PatrolWalksTheWaypointsInALoopAndTheIdleOneStands()
    {
        string shown = Play(4, "wait 4.5;show");
        Assert.Contains("Terrorist1 playing walk", shown);
        Assert.Contains("Terrorist2 playing idle\n", shown);
        Transform terrorist = GameObject.Find("Terrorist1").transform;
        string reached = "";
        // Samples every 0.1 s for up to 30 s. A waypoint counts when the enemy is within 2.5
        // units, and a repeat of the last one is skipped. "1231" proves the loop returns to the
        // start.
        for (int i = 0; i < 300 && reached.Length < 4; i++)
        {
            Then("wait 0.1");
            foreach (char point in "123")
            {
                if (Vector3.Distance(terrorist.position, GameObject.Find("Waypoint" + point).transform.position) < 2.5f && !reached.EndsWith(point))
                {
                    reached += point;
                }
            }
        }
        Assert.Equal("1231", reached);
        // A patrolling enemy with no speed has no direction to turn to and keeps its heading.
        string heading = terrorist.rotation.ToString();
        terrorist.GetComponent<Petroling>().moveSpeed = 0;
        Then("wait 1");
        Assert.Equal(heading, terrorist.rotation.ToString());
    }

    [Fact]
    public void PickupsTurnEachFrame()
    {
        // Losing 60 health is enough to spawn a pickup to watch.
        Play(4, "hurt 60;wait 0.1");
        Transform pickup = GameObject.Find("HealthPickup(Clone)").transform;
        string before = pickup.rotation.ToString();
        Then("wait 0.02");
        Assert.NotEqual(before, pickup.rotation.ToString());
    }

    [Fact]
    public void ClearingTheHighestLevelUnlocksTheNextAndTheLastHidesItsNotice()
    {
        const string win = WinMission1 + ";show";
        Assert.Contains("NewLevelUnlocked", Play(4, win, ("currentLevel", 0), ("levels", 3)));
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
        Play(4, WinMission1, ("currentLevel", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        // Mission2 levels need a third wave. Clearing level 19 still raises levels to 21 but shows
        // no unlock notice.
        Assert.DoesNotContain("NewLevelUnlocked", Play(5, win.Replace("3.1", "4.1;shoot Terrorist5;shoot Terrorist6;wait 3.1"), ("currentLevel", 19), ("levels", 20)));
        Assert.Equal(21, PlayerPrefs.GetInt("levels"));
    }
}
