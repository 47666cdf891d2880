/*
 * Runs the game's host as a separate dotnet process, writes newline-separated commands (wait,
 * click, key, slide, show) to its standard input, and asserts on what it prints. Play gives each
 * run a settings file through the GAME_PREFS environment variable. Prefs creates that file, so a
 * test can seed saved state beforehand and read the file back afterwards. Screens cuts the output
 * into one piece per show, and Z reads a named object's z coordinate from such a piece.
 * RewardTests instead drives the host inside the test process, so disabling parallel tests keeps
 * its process-wide console and environment changes from overlapping other tests.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a player would (the host, with typed commands on standard input and a
/// fresh settings file) and reads what it prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Waits one second, since menu buttons only appear after half a second, then picks Level1,
    /// which a new settings file leaves unlocked. This reaches train selection, scene 1. ToLevel1
    /// adds Next and reaches the level, scene 2.
    /// </summary>
    const string ToSelection = "wait 1\nclick Play\nclick Level1\n";
    const string ToLevel1 = ToSelection + "click Next\n";

    /// <summary>
    /// Writes the given key=value lines, such as "UnlockedLevels=2\n", to a new temporary file and
    /// returns its path. The default empty text gives a settings file with nothing saved.
    /// </summary>
    static string Prefs(string lines = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, lines);
        return path;
    }

    /// <summary>
    /// Returns everything the host printed for one whole session. With prefs null each run gets its
    /// own empty settings file. args follows the dll path, for example "canvas" for the other menu
    /// or "--channel 1".
    /// </summary>
    static string Play(string commands, string prefs = null, string args = "")
    {
        // The host dll is looked up beside the test assembly, and its path is quoted so spaces in
        // the directory survive.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "host.dll")}\" {args}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The environment starts as a copy of this process's, so this entry sets GAME_PREFS for
        // the child alone.
        start.Environment["GAME_PREFS"] = prefs ?? Prefs();
        using Process host = Process.Start(start);
        host.StandardInput.Write(commands);
        // Closing input marks the end of the command list. ReadToEnd below returns only once the
        // host closes its output, so each command string is the entire session.
        host.StandardInput.Close();
        // Reading everything before WaitForExit keeps a full output pipe from blocking the host
        // while the test waits for it to exit.
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }

    /// <summary>
    /// What each "show" printed, in order, with the lines printed after it.
    /// </summary>
    static string[] Screens(string output) => output.Split("scene ").Skip(1).ToArray();

    /// <summary>
    /// Captures the third coordinate of "name at (x, y, z)", so "Train1 at (0.00, 0.00, 7.50)"
    /// gives 7.5. The invariant culture keeps the dot as decimal separator; if the name is absent,
    /// float.Parse throws on the empty capture.
    /// </summary>
    static float Z(string screen, string name) =>
        float.Parse(Regex.Match(screen, name + @" at \(\S+, \S+, (\S+)\)").Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void MenuShowsItsButtonsAfterHalfASecondAndTheCameraVisitsTheThreeSpots()
    {
        // Shows happen at 0.4, 0.6, 5.6, 12.6, 19.6 and 26.6 seconds. The camera is expected at
        // (0,2,-10), then (10,2,0), (0,2,10), (-10,2,0), and back at (10,2,0).
        string[] s = Screens(Play("wait 0.4\nshow\nwait 0.2\nshow\nwait 5\nshow\nwait 7\nshow\nwait 7\nshow\nwait 7\nshow\n"));
        Assert.DoesNotContain("Play [button]", s[0]);
        Assert.Contains("Play [button]", s[1]);
        Assert.Contains("Camera at (0.00, 2.00, -10.00)", s[1]);
        Assert.Contains("Camera at (10.00, 2.00, 0.00)", s[2]);
        Assert.Contains("Camera at (0.00, 2.00, 10.00)", s[3]);
        Assert.Contains("Camera at (-10.00, 2.00, 0.00)", s[4]);
        Assert.Contains("Camera at (10.00, 2.00, 0.00)", s[5]);
    }

    [Fact]
    public void SoundOffIsRememberedBetweenRuns()
    {
        string prefs = Prefs();
        // Both runs share one settings file. Each run is expected to tick exactly once, so only
        // one of its two clicks happens with sound on.
        string first = Play("wait 1\nclick SoundOn\nclick More\nshow\n", prefs);
        Assert.Single(Regex.Matches(first, "sound: tick"));
        Assert.Contains("SoundOff [button]", first);
        // Showing before any click makes Screens(second)[0] reflect only the state loaded from the
        // file.
        string second = Play("wait 1\nshow\nclick SoundOff\nclick More\n", prefs);
        Assert.Contains("SoundOff [button]", Screens(second)[0]);
        Assert.Single(Regex.Matches(second, "sound: tick"));
    }

    [Fact]
    public void EscapeOpensTheQuitPanelWhereNoReturnsAndYesQuits()
    {
        // Yes makes the host print "quit" and stop, so the last show never prints and the quit
        // line ends the second screen.
        string[] s = Screens(Play("wait 1\nkey Escape\nshow\nclick No\nshow\nkey Escape\nclick Yes\nshow\n"));
        Assert.Contains("QuitPanel", s[0]);
        Assert.DoesNotContain("Play [button]", s[0]);
        Assert.DoesNotContain("QuitPanel", s[1]);
        Assert.Contains("Play [button]", s[1]);
        Assert.Equal(2, s.Length);
        Assert.EndsWith("quit\n", s[1]);
    }

    [Fact]
    public void EscapeClosesTheLevelsPanelBeforeItOpensOrClosesTheQuitPanel()
    {
        // The first Escape closes the levels panel, the second opens the quit panel and the third
        // closes it again.
        string[] s = Screens(Play("wait 1\nclick Play\nkey Escape\nshow\nkey Escape\nkey Escape\nshow\n"));
        Assert.DoesNotContain("LevelsPanel", s[0]);
        Assert.DoesNotContain("QuitPanel", s[0]);
        Assert.Contains("Play [button]", s[0]);
        Assert.DoesNotContain("QuitPanel", s[1]);
        Assert.Contains("Play [button]", s[1]);
    }

    [Fact]
    public void MoreGamesOpensTheStorePageFromEitherMenu()
    {
        const string page = "open URL: https://play.google.com/store/apps/developer?id=Sample+Publisher";
        Assert.Contains(page, Play("wait 1\nclick More\n"));
        // The canvas menu takes clicks without any initial wait.
        Assert.Contains(page, Play("click More\n", args: "canvas"));
    }

    [Fact]
    public void PlayOpensTheLevelsAndAnUnlockedPickIsSavedBeforeTrainSelection()
    {
        // UnlockedLevels=2 leaves Level2 open and Level3 behind Lock3. After the pick, scene 1
        // starts and the choice is saved as "levels=2".
        string prefs = Prefs("UnlockedLevels=2\n");
        string[] s = Screens(Play("wait 1\nclick Play\nshow\nclick Level2\nshow\n", prefs));
        Assert.Contains("activity: Move", s[0]);
        Assert.Contains("Level2 [button]\n", s[0]);
        Assert.DoesNotContain("Lock2\n", s[0]);
        Assert.Contains("Lock3\n", s[0]);
        Assert.Contains("Level3 [button, locked]", s[0]);
        Assert.StartsWith("1\n", s[1]);
        Assert.Contains("levels=2", File.ReadAllText(prefs));
    }

    [Fact]
    public void ALockedLevelIsRefusedAndBackClosesThePanel()
    {
        string prefs = Prefs();
        // The refused click only prints an error. Scene 0 stays, and no levels key is written.
        string output = Play("wait 1\nclick Play\nclick Level2\nclick LevelsBack\nshow\n", prefs);
        Assert.Contains("no active interactable button named Level2", output);
        Assert.StartsWith("0\n", Screens(output)[0]);
        Assert.DoesNotContain("LevelsPanel", Screens(output)[0]);
        Assert.Contains("Play [button]", Screens(output)[0]);
        Assert.DoesNotContain("levels=", File.ReadAllText(prefs));
    }

    [Fact]
    public void TheChannelAnswerSwapsTheSpriteOrHidesBothObjectsAndKefuAndYinsiReachTheActivity()
    {
        // Without a channel the Game sprite is "game"; channel 1 swaps it to "game-channel";
        // channel 2 hides Game and Yinsi but keeps Kefu.
        string plain = Play("wait 1\nshow\nclick Kefu\nclick Yinsi\n");
        Assert.Contains("Game sprite game\n", plain);
        Assert.Contains("activity: Kefu\nactivity: Yinsi\n", plain);
        Assert.Contains("Game sprite game-channel", Play("wait 1\nshow\n", args: "--channel 1"));
        string hidden = Play("wait 1\nshow\n", args: "--channel 2");
        Assert.DoesNotContain("Game sprite", hidden);
        Assert.DoesNotContain("Yinsi", hidden);
        Assert.Contains("Kefu [button]", hidden);
    }

    [Fact]
    public void TheInterstitialShowsOnEachReturnToTheMenuButNotAtTheFirstStart()
    {
        Assert.DoesNotContain("activity: Move", Play("wait 1\n"));
        // Three Move activities are expected in total. The one after Back is followed by Qudao
        // before the menu scene prints.
        string output = Play(ToSelection + "click Back\nshow\n");
        Assert.Equal(3, Regex.Matches(output, "activity: Move").Count);
        Assert.Contains("activity: Move\nactivity: Qudao\nscene 0", output);
    }

    [Fact]
    public void TheOtherMenuTogglesSoundClosesItsExitBoxWithEscapeAndLeadsOn()
    {
        string prefs = Prefs();
        // The canvas menu starts showing SoundOff, a click switches it to SoundOn and saves
        // sound=0. Escape then opens ExitBox over the hidden menu panel, closes it, opens it
        // again, and Yes quits.
        string[] s = Screens(Play("show\nclick Sound\nshow\nkey Escape\nshow\nkey Escape\nshow\nkey Escape\nclick Yes\n", prefs, "canvas"));
        Assert.Contains("SoundOff\n", s[0]);
        Assert.Contains("SoundOn\n", s[1]);
        Assert.Contains("sound=0", File.ReadAllText(prefs));
        Assert.Contains("ExitBox", s[2]);
        Assert.DoesNotContain("MainMenuPanel", s[2]);
        Assert.DoesNotContain("ExitBox", s[3]);
        Assert.Contains("Play [button]", s[3]);
        Assert.EndsWith("quit\n", s[3]);
        Assert.StartsWith("1\n", Screens(Play("click Play\nshow\n", args: "canvas"))[0]);
    }

    [Fact]
    public void BrowsingSlidesToEachTrainAndOffersOnlyTheUnboughtOnes()
    {
        // bought2=1 marks the third train as bought, so Buy buttons index trains from zero: t2
        // offers Buy1 and t4 offers Buy3. Left is refused on t1, and Right from t4 wraps to t1,
        // where only Right is offered.
        string output = Play(ToSelection + "show\nclick Left\nclick Right\nwait 1\nshow\nclick Right\nshow\nclick Left\nshow\n" +
            "click Right\nclick Right\nshow\nclick Right\nshow\n", Prefs("bought2=1\n"));
        string[] s = Screens(output);
        Assert.Contains("no active interactable button named Left", output);
        Assert.Contains("t1\n", s[0]);
        Assert.DoesNotContain("Buy", s[0]);
        // After one Right and a one-second slide, the selection sits at x=10.
        Assert.Contains("TrainSelection at (10.00, 0.00, 0.00)", s[1]);
        Assert.Contains("t2\nBuy1 [button]\nLeft [button]", s[1]);
        Assert.Contains("t3\nLeft [button]", s[2]);
        Assert.Contains("t2\nBuy1 [button]", s[3]);
        Assert.Contains("t4\nBuy3 [button]", s[4]);
        Assert.Contains("t1\nRight", s[5]);
    }

    [Fact]
    public void NextSavesTheTrainShownAndStartsTheLevelAndBackReturnsToTheMenu()
    {
        string prefs = Prefs();
        // Choosing the second train saves "Selected Car=1", so the saved index counts from zero,
        // and only Train2 appears in scene 2.
        string[] s = Screens(Play(ToSelection + "click Right\nwait 1\nclick Next\nshow\n", prefs));
        Assert.StartsWith("2\n", s[0]);
        Assert.Contains("Train2 at", s[0]);
        Assert.DoesNotContain("Train1", s[0]);
        Assert.Contains("Selected Car=1", File.ReadAllText(prefs));
        Assert.StartsWith("0\n", Screens(Play(ToSelection + "click Back\nshow\n"))[0]);
    }

    [Fact]
    public void TheChosenLevelAndTrainAreTheOnesShownAndRun()
    {
        // Two Rights pick Train3, and after two seconds at speed 5 its z is past 5 on Level2.
        string[] s = Screens(Play("wait 1\nclick Play\nclick Level2\nclick Right\nclick Right\nwait 2\nclick Next\nslide Speed 5\nwait 2\nshow\n",
            Prefs("UnlockedLevels=2\n")));
        Assert.Contains("  Level2\n", s[0]);
        Assert.DoesNotContain("  Level1\n", s[0]);
        Assert.DoesNotContain("Train1", s[0]);
        Assert.True(Z(s[0], "Train3") > 5);
    }

    [Fact]
    public void TheSpeedLeverDrivesTheTrainAndTheCameraFollows()
    {
        // Two seconds at lever 5 leave the train between 6 and 9 with its camera 7 to 9 behind.
        // With the lever at 0 and Brake, the train still creeps forward and then stays put.
        string[] s = Screens(Play(ToLevel1 + "slide Speed 5\nwait 2\nshow\nslide Speed 0\nclick Brake\nwait 2\nshow\nwait 1\nshow\n"));
        float z = Z(s[0], "Train1");
        Assert.InRange(z, 6, 9);
        Assert.InRange(Z(s[0], "Camera1"), z - 9, z - 7);
        Assert.True(Z(s[1], "Train1") > z);
        Assert.Equal(Z(s[1], "Train1"), Z(s[2], "Train1"));
    }

    [Fact]
    public void AViewChangeZoneShowsTheViewCameraForTwoSecondsThenGivesControlBack()
    {
        // Shows happen at 3, 4.8 and 5.1 seconds after driving. The view camera still holds at 4.8
        // but has ended by 5.1, and ending it sets LeftRight back to 0.5.
        string[] s = Screens(Play(ToLevel1 + "slide LeftRight 0.2\nslide Speed 5\nwait 3\nshow\nwait 1.8\nshow\nwait 0.3\nshow\n"));
        Assert.Contains("ViewCamera", s[0]);
        Assert.DoesNotContain("GamePlay\n", s[0]);
        Assert.DoesNotContain("Camera1", s[0]);
        Assert.Contains("ViewCamera", s[1]);
        Assert.DoesNotContain("ViewCamera", s[2]);
        Assert.Contains("Camera1", s[2]);
        Assert.Contains("LeftRight value 0.5", s[2]);
    }

    [Fact]
    public void EveryViewChangeKindGivesControlBackToTheSelectedTrainsCamera()
    {
        // Level2 with Train3 must hand back to Camera3; Level4 with Train1 must hand back to
        // Camera1 between 10.8 and 11.1 seconds.
        string[] second = Screens(Play("wait 1\nclick Play\nclick Level2\nclick Right\nclick Right\nwait 2\nclick Next\nslide Speed 5\nwait 3\nshow\nwait 2.1\nshow\n",
            Prefs("UnlockedLevels=4\n")));
        Assert.DoesNotContain("Camera3", second[0]);
        Assert.Contains("ViewCamera", second[0]);
        Assert.Contains("Camera3", second[1]);
        Assert.DoesNotContain("ViewCamera", second[1]);
        string[] fourth = Screens(Play("wait 1\nclick Play\nclick Level4\nclick Next\nslide Speed 5\nwait 3\nwait 7.8\nshow\nwait 0.3\nshow\n",
            Prefs("UnlockedLevels=4\n")));
        Assert.Contains("ViewCamera", fourth[0]);
        Assert.DoesNotContain("ViewCamera", fourth[1]);
        Assert.Contains("Camera1", fourth[1]);
    }

    [Fact]
    public void TheCountdownCountsThreeTwoOneInRedFromOneThenFlashesStop()
    {
        // Shows happen at 5.2, 5.8, 6.4, 8.0, 9.0 and 10.0 seconds. The text turns red from "1"
        // onwards, then goes from "STOP!!!" to empty to "STOP".
        string[] s = Screens(Play(ToLevel1 + "slide Speed 5\nwait 5.2\nshow\nwait 0.6\nshow\nwait 0.6\nshow\nwait 1.6\nshow\nwait 1\nshow\nwait 1\nshow\n"));
        Assert.Contains("Countdown text \"3\" RGBA(1, 1, 1, 1)", s[0]);
        Assert.Contains("Countdown text \"2\" RGBA(1, 1, 1, 1)", s[1]);
        Assert.Contains("Countdown text \"1\" RGBA(1, 0, 0, 1)", s[2]);
        Assert.Contains("Countdown text \"STOP!!!\" RGBA(1, 0, 0, 1)", s[3]);
        Assert.Contains("Countdown text \"\" RGBA(1, 0, 0, 1)", s[4]);
        Assert.Contains("Countdown text \"STOP\" RGBA(1, 0, 0, 1)", s[5]);
    }

    [Fact]
    public void StoppingInTheStationCompletesTheLevelAndUnlocksTheNext()
    {
        string prefs = Prefs();
        // At speed 6 the level is not complete after 6 seconds but is after 14. Next then opens
        // Level2 with the Speed lever reset to 0.
        string[] s = Screens(Play(ToLevel1 + "slide Speed 6\nwait 6\nshow\nwait 8\nshow\nclick Next\nshow\n", prefs));
        Assert.DoesNotContain("LevelComplete", s[0]);
        Assert.Contains("LevelComplete", s[1]);
        Assert.DoesNotContain("GamePlay\n", s[1]);
        Assert.Contains("Speed value 0", s[2]);
        Assert.Contains("  Level2\n", s[2]);
        Assert.Contains("UnlockedLevels=2", File.ReadAllText(prefs));
    }

    [Fact]
    public void TheLastLevelUnlocksNothingMoreAndItsNextGoesToTrainSelection()
    {
        string prefs = Prefs("UnlockedLevels=20\n");
        // Completing Level20 leaves UnlockedLevels at 20, and Next goes to scene 1.
        string[] s = Screens(Play("wait 1\nclick Play\nclick Level20\nclick Next\nslide Speed 6\nwait 45\nshow\nclick Next\nshow\n", prefs));
        Assert.Contains("LevelComplete", s[0]);
        Assert.StartsWith("1\n", s[1]);
        Assert.Contains("UnlockedLevels=20", File.ReadAllText(prefs));
    }

    [Fact]
    public void RunningPastTheStationEndsTheRunAndStopsTime()
    {
        // At speed 10 the train passes the station. Train1 and Car keep the same z two seconds
        // later, which shows time has stopped.
        string[] s = Screens(Play(ToLevel1 + "slide Speed 10\nwait 8\nshow\nwait 2\nshow\n"));
        Assert.Contains("GameOver", s[0]);
        Assert.DoesNotContain("GamePlay\n", s[0]);
        Assert.DoesNotContain("LevelComplete", s[0]);
        Assert.Equal(Z(s[0], "Train1"), Z(s[1], "Train1"));
        Assert.Equal(Z(s[0], "Car"), Z(s[1], "Car"));
    }

    [Fact]
    public void CrashingEndsTheRunAtOnceOrAfterTheWagonsExplosion()
    {
        // On Level2 the barrier ends the run with GameOver. On Level3 Explosion shows at 9.2
        // seconds, over2 at 9.4, and GameOver only by 9.46.
        string barrier = Play("wait 1\nclick Play\nclick Level2\nclick Next\nslide Speed 10\nwait 10\nshow\n", Prefs("UnlockedLevels=3\n"));
        Assert.Contains("OhhhNoooooo", barrier);
        Assert.Contains("GameOver", Screens(barrier)[0]);
        string[] wagon = Screens(Play("wait 1\nclick Play\nclick Level3\nclick Next\nslide Speed 10\nwait 9.2\nshow\nwait 0.2\nshow\nwait 0.06\nshow\n",
            Prefs("UnlockedLevels=3\n")));
        Assert.Contains("Explosion", wagon[0]);
        Assert.DoesNotContain("GameOver", wagon[0]);
        Assert.DoesNotContain("GameOver", wagon[1]);
        Assert.Contains("GameOver", wagon[2]);
        Assert.Contains("over2", wagon[1]);
    }

    [Fact]
    public void TheCarBesideTheTrackDrivesOn()
    {
        string[] s = Screens(Play(ToLevel1 + "show\nwait 2\nshow\n"));
        // Two seconds of driving move the car 6 units, 3 per second, checked to two decimals.
        Assert.Equal(6, Z(s[1], "Car") - Z(s[0], "Car"), 2);
    }

    [Fact]
    public void TheSmokePuffRemovesItselfOnceItsParticlesAreGone()
    {
        // The smoke object is present at the start and gone three seconds later.
        string[] s = Screens(Play(ToLevel1 + "show\nwait 3\nshow\n"));
        Assert.Contains("Smoke at", s[0]);
        Assert.DoesNotContain("Smoke", s[1]);
    }
}

/// <summary>
/// A reward comes back from the ad service, which answers unpaid here: only this test's own call grants
/// a train, in the game run in this process.
/// </summary>
public class RewardTests
{
    [Fact]
    public void BuyAsksTheActivityUnpaidAndARewardMarksTheTrainBoughtForGood()
    {
        // The host here runs in this process, so GAME_PREFS is set on the process itself and
        // Console.SetOut captures what it prints.
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Host.Start(new string[0]);
        // Host.Do takes one command as it would be typed. Two Rights reach the third train, whose
        // button is Buy2.
        foreach (string command in new[] { "wait 1", "click Play", "click Level1", "click Right", "click Right", "click Buy2" }) Host.Do(command);
        Assert.Contains("activity: bought2Reward\nad service: unpaid, nothing granted", output.ToString());
        Assert.NotNull(Host.Find("Buy2"));
        // Calling the reward handler directly stands in for a paid answer, and Buy2 is expected to
        // disappear.
        Host.Find("TrainSelection").GetComponent<TrainSelection>().RewardBought2();
        Assert.Null(Host.Find("Buy2"));
        // Sliding away and back to t3 shows that the bought state outlasts browsing.
        Host.Do("click Right");
        Host.Do("click Left");
        Assert.NotNull(Host.Find("t3"));
        Assert.Null(Host.Find("Buy2"));
    }
}
