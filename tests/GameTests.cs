/*
 * Drives the game in-process through Host.Start and Host.Run, checking scenes, on-screen text,
 * saved prefs, popups and the score server after each step, and in one test runs the built example
 * as a separate process. A ScoresServer starts once on a free local port, and each test points
 * http_proxy at it so the game's WWW requests reach it; pointing it at NoServer makes those
 * requests fail. The game keeps state in static fields and PlayerPrefs, so the constructor resets
 * them and test parallelization is off. Results that wait on a network reply are polled with
 * Until, which keeps frames running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using GoogleMobileAds.Api;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the game through the scenes as the host example builds them.</summary>
public class GameTests
{
    /// <summary>
    /// Run by the static initializer before the first test; port 0 lets the system pick a free
    /// port, and Urls then holds the bound address.
    /// </summary>
    static readonly string server = StartServer();
    /// <summary>
    /// Nothing normally listens on port 1, so with this as the proxy every game request fails with
    /// a connection error.
    /// </summary>
    const string NoServer = "http://127.0.0.1:1";

    static string StartServer()
    {
        WebApplication app = ScoresServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
        app.Start();
        return app.Urls.First();
    }

    // Each test starts from a fresh install on a 1920x1080 screen, with the score server reachable.
    public GameTests()
    {
        // DeleteAll also removes playerprefs.json, so no saved name or score carries over; the
        // script statics below outlive scenes and tests, so each is set back too.
        PlayerPrefs.DeleteAll();
        ScoreUpdating.hlavniScore = 0;
        ScoreUpdating.startPosition = 0;
        ScoreUpdating.gameFinished = false;
        pauseScript.isPaused = false;
        savedNameScript.messageError = "";
        onClickScirpt.inputText = "";
        inputName_script.playerName = "";
        InterstitialAd.shown = 0;
        MNPopup.current = null;
        Application.hasQuit = false;
        Screen.width = 1920;
        Screen.height = 1080;
        Environment.SetEnvironmentVariable("http_proxy", server);
    }

    static void Run(params string[] commands) => Array.ForEach(commands, Host.Run);

    static GameObject Find(string name) => GameObject.Find(name);

    static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Up to 1000 rounds of a 10 ms sleep and one frame, about ten seconds, for replies that arrive
    /// on other threads; the final assert fails the test on timeout.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Thread.Sleep(10);
            PlayerLoop.Frame();
        }
        Assert.True(done());
    }

    static string Ask(string query)
    {
        // UseProxy false sends the query straight to the server whatever http_proxy holds,
        // including NoServer.
        HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
        return client.GetStringAsync(server + query).Result;
    }

    static bool Stored(string name) => Ask("/checkName.php?name=" + name) == "yes";

    static void StartGame()
    {
        // With a saved name Host.Start stays on menu_scene; without one the game opens name_scene,
        // as the name test shows.
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        // The tap's frame ends by loading default_scene, and frames 1 runs that scene's first
        // Update.
        Run("tap play", "frames 1");
    }

    static int Wasps() => PlayerLoop.objects.Count(o => o.GetComponent<VosaMoveScript>() != null);

    [Fact]
    public void MenuShowsThePlayerBuzzesAndLoopsTheWasp()
    {
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        Assert.Equal("menu_scene", PlayerLoop.scene);
        Assert.Equal("Hráč: Jan", TextOf("player"));
        Assert.True(Find("camera").GetComponent<AudioSource>().isPlaying);
        Transform wasp = Find("wasp").transform;
        // start is Left, where the menu wasp begins. The loop stops at the first frame where x
        // drops, that is when the wasp wraps; each step must be 0.1 or 0.15, and on the wrapping
        // frame it counts from start, e.g. x = start + 0.1 gives 0.1.
        float start = -80f / 9, last = start;
        for (int i = 0; i < 300 && wasp.position.x >= last; i++)
        {
            last = wasp.position.x;
            Run("frames 1");
            float step = wasp.position.x - (wasp.position.x < last ? start : last);
            Assert.True(Math.Abs(step - 0.1f) < 0.001f || Math.Abs(step - 0.15f) < 0.001f);
        }
        // Passing means the wasp went back only after reaching the right edge at 80/9 ≈ 8.89.
        Assert.True(wasp.position.x < last && last >= -start);
    }

    [Fact]
    public void CameraIsLetterboxedTo16By9()
    {
        Screen.width = 1440;
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        // At 1440x1080 a 16:9 view keeps the width and is 1440 × 9/16 = 810 high, 0.75 of the
        // screen, leaving 0.125 above and below; at 2160x1080 it keeps the height and is 1920
        // wide, 0.889 of 2160, starting at 120/2160 ≈ 0.056.
        Assert.Equal((0d, 0.125, 1d, 0.75), Viewport());
        Screen.width = 2160;
        StartGame();
        Assert.Equal((0.056, 0d, 0.889, 1d), Viewport());
    }

    static (double, double, double, double) Viewport()
    {
        Rect rect = Camera.main.rect;
        return (Math.Round(rect.x, 3), Math.Round(rect.y, 3), Math.Round(rect.width, 3), Math.Round(rect.height, 3));
    }

    [Fact]
    public void TappingTheWaspScoresRespawnsItAndAddsWaspsAt10()
    {
        StartGame();
        GameObject wasp = Find("wasp");
        float x = wasp.transform.position.x;
        Run("frames 1");
        // The game wasp moves 0.38 left per frame.
        Assert.Equal(x - 0.38f, wasp.transform.position.x, 4);
        Run("tap wasp");
        Assert.Equal("1", TextOf("score"));
        // A kill puts it back at startPosition, and the tap's own frame moves it once more.
        Assert.Equal(ScoreUpdating.startPosition - 0.3802f, wasp.transform.position.x, 4);
        Assert.InRange(wasp.transform.position.y, -4, 3);
        Assert.True(wasp.GetComponent<AudioSource>().isPlaying);
        // Nine kills still leave one wasp; the tenth adds a second and the eleventh none.
        Run("tap wasp", "tap wasp", "tap wasp", "tap wasp", "tap wasp", "tap wasp", "tap wasp", "tap wasp");
        Assert.Equal(1, Wasps());
        Run("tap wasp");
        Assert.Equal(2, Wasps());
        Run("tap wasp");
        Assert.Equal(2, Wasps());
    }

    [Fact]
    public void WaspAtTheLeftEdgeBeforeTheFirstKillStartsAgain()
    {
        StartGame();
        Transform wasp = Find("wasp").transform;
        float last = wasp.position.x;
        // Runs until x rises, which happens when the wasp that reached the left edge is put back.
        for (int i = 0; i < 100 && wasp.position.x <= last; i++)
        {
            last = wasp.position.x;
            Run("frames 1");
        }
        // With no kill yet, the escape restarts the wasp instead of ending the game, so no popup
        // is up.
        Assert.Equal(ScoreUpdating.startPosition, wasp.position.x, 4);
        Assert.Null(MNPopup.current);
    }

    [Fact]
    public void EscapedWaspEndsTheGameOnceAndThePopupOffersBothWays()
    {
        StartGame();
        Run("tap wasp", "tap wasp");
        Until(() => MNPopup.current != null);
        // A hundred more frames check that the game ends only once: the ad count stays 1.
        Run("frames 100");
        Assert.Equal("Prohrál/a jste. Zabil/a jste 2 vos.", MNPopup.current.title);
        Assert.Equal((2, 2, 1), (PlayerPrefs.GetInt("mainHighscore"), PlayerPrefs.GetInt("allKilledWasps"), InterstitialAd.shown));
        Run("choose ano, chci", "frames 1");
        Assert.Equal("0", TextOf("score"));
        Run("tap wasp");
        Until(() => MNPopup.current != null);
        Run("frames 1");
        // The second game killed one wasp: the highscore stays 2, the total becomes 3 and a second
        // ad has shown.
        Assert.Equal((2, 3, 2), (PlayerPrefs.GetInt("mainHighscore"), PlayerPrefs.GetInt("allKilledWasps"), InterstitialAd.shown));
        Run("choose nechci");
        Assert.Equal("menu_scene", PlayerLoop.scene);
    }

    [Fact]
    public void PauseStopsTheWaspsAndEndingStartsTheNextGameFrom0()
    {
        StartGame();
        Run("tap wasp", "tap pause");
        Assert.Equal("Hra byla pozastavena", MNPopup.current.title);
        float x = Find("wasp").transform.position.x;
        Run("frames 5");
        Assert.Equal(x, Find("wasp").transform.position.x);
        Run("choose pokračovat");
        Assert.True(Find("wasp").transform.position.x < x);
        Run("tap pause", "choose ukončit hru");
        Assert.Equal("menu_scene", PlayerLoop.scene);
        Run("frames 1", "tap play", "frames 1");
        // Ending from pause resets the score, so the next game starts at 0 with the wasp on its
        // way from startPosition.
        Assert.Equal("0", TextOf("score"));
        Assert.True(Find("wasp").transform.position.x < ScoreUpdating.startPosition);
    }

    [Fact]
    public void DarkBackgroundTurnsTheScoreAndPauseIconWhite()
    {
        StartGame();
        HashSet<string> seen = new HashSet<string>();
        // Each reload picks a background at random; up to 200 reloads until three different ones
        // appear, checking each time that only pozadi_03 gives a white score and the white pause
        // icon.
        for (int i = 0; i < 200 && seen.Count < 3; i++)
        {
            Run("load default_scene", "frames 1");
            string background = Find("background").GetComponent<SpriteRenderer>().sprite.name;
            bool dark = background == "pozadi_03";
            seen.Add(background);
            Assert.Equal(dark, Find("score").GetComponent<Text>().color.Equals(Color.white));
            Assert.Equal(dark ? "pause_white" : "pause", Find("pause").GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void MuteSilencesTheGameAndSurvivesARestart()
    {
        PlayerPrefs.SetString("playerName", "Jan");
        // Two runs of the example: the first taps mute, the second gets no commands and only
        // prints its first screen, which must still show the mute icon and play no sound.
        Assert.Contains("mute (0, 0) sprite vosy_menu_mute_icon", Play("tap mute\n"));
        string restarted = Play("");
        Assert.Contains("mute (0, 0) sprite vosy_menu_mute_icon", restarted);
        Assert.DoesNotContain("music_icon", restarted);
        Assert.DoesNotContain("Sound plays", restarted);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        Run("tap mute");
        Assert.Equal(1, PlayerPrefs.GetInt("isMuted"));
        Run("tap play", "frames 1", "tap wasp");
        Assert.False(Find("wasp").GetComponent<AudioSource>().isPlaying);
        // back returns to the menu, where a second tap on mute turns the sound on again.
        Run("back", "frames 1", "tap mute");
        Assert.Equal(0, PlayerPrefs.GetInt("isMuted"));
        Assert.Equal("vosy_menu_music_icon", Find("mute").GetComponent<SpriteRenderer>().sprite.name);
    }

    // Runs the example as the player starts it, on these commands, and returns what it printed.
    static string Play(string commands)
    {
        Process game = Process.Start(new ProcessStartInfo("dotnet", "example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
        // Closing standard input makes ReadLine return null, so the example exits after the last
        // command.
        game.StandardInput.Write(commands);
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    [Fact]
    public void InfoShowsTheStoredScores()
    {
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        Run("tap info");
        Assert.Equal(("Info", "Vaše nejvyšší score je 0 zabitých vos\nCelkově jste přemohl/a 0 vos."), (MNPopup.current.title, MNPopup.current.message));
        PlayerPrefs.SetInt("mainHighscore", 7);
        PlayerPrefs.SetInt("allKilledWasps", 30);
        // Closing and reopening the popup shows the newly stored 7 and 30.
        Run("choose Zavřít", "tap info");
        Assert.Equal("Vaše nejvyšší score je 7 zabitých vos\nCelkově jste přemohl/a 30 vos.", MNPopup.current.message);
    }

    [Fact]
    public void ScoresOpenInTheBrowser()
    {
        PlayerPrefs.SetString("playerName", "Jan");
        Host.Start();
        Run("tap scores");
        Assert.Equal("http://scores.example/Wasps.php", Application.openedURL);
    }

    [Fact]
    public void BackKeyLeavesTheGameThenQuitsOnTheMenu()
    {
        StartGame();
        Run("tap wasp", "back");
        Assert.Equal("menu_scene", PlayerLoop.scene);
        Run("frames 1", "tap play", "frames 1");
        Assert.Equal("0", TextOf("score"));
        Run("back", "frames 1");
        Assert.False(Application.hasQuit);
        // Only a back pressed on the menu quits; the one pressed in the game led to the menu.
        Run("back");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FreeNameIsSavedAndThenTakenAlsoFromTheKeyboard()
    {
        Host.Start();
        Assert.Equal("name_scene", PlayerLoop.scene);
        Run("frames 1");
        Assert.Equal("Zadejte hráčské jméno:", TextOf("message"));
        Run("type Pepa", "tap save");
        Until(() => PlayerLoop.scene == "menu_scene");
        Assert.Equal("Pepa", PlayerPrefs.GetString("playerName"));
        // The name reaches the server after the scene change, so that is polled separately.
        Until(() => Stored("Pepa"));

        PlayerPrefs.DeleteAll();
        Host.Start();
        // keyboard types into the open TouchScreenKeyboard instead of the name field.
        Run("frames 1", "keyboard Pepa", "frames 1");
        Assert.Equal("Jméno k uložení: Pepa", TextOf("message"));
        Run("tap save");
        // Pepa is now on the server, so saving it again is refused and no name is stored.
        Until(() => TextOf("message") == "Toto jméno již existuje.");
        Assert.Equal("", PlayerPrefs.GetString("playerName"));
    }

    [Fact]
    public void NameWithASpaceTooLongOrEmptyIsRefusedBeforeAsking()
    {
        Host.Start();
        // Requests now fail, so the three checks below must decide without the server; only Lojza
        // passes them and meets the connection error.
        Environment.SetEnvironmentVariable("http_proxy", NoServer);
        Run("frames 1", "type Pe pa", "tap save");
        Assert.Equal("Jméno nesmí obsahovat mezery.", TextOf("message"));
        Run("type Pepa_s_prilis_dlouhym", "tap save");
        Assert.Equal("Jméno je příliž dlouhé.", TextOf("message"));
        Run("type", "tap save");
        Assert.Equal("Nezadal/a jste jméno", TextOf("message"));
        Run("type Lojza", "tap save");
        Until(() => TextOf("message") == "Problém s připojením k internetu.");
        Assert.Equal(("name_scene", ""), (PlayerLoop.scene, PlayerPrefs.GetString("playerName")));
    }

    [Fact]
    public void MenuUploadsTheScoresThatTheListThenShows()
    {
        // Stores another player directly on the server, so the list holds more than the menu's own
        // upload.
        Ask("/update.php?name=Vegetable&highscore=900&celkem=900");
        PlayerPrefs.SetString("playerName", "Petr");
        PlayerPrefs.SetInt("mainHighscore", 7);
        PlayerPrefs.SetInt("allKilledWasps", 30);
        Host.Start();
        // Opening the menu sends Petr's stored scores, 7 and 30, to the server.
        Until(() => Stored("Petr"));
        Run("load highscore_scene");
        // This text shows while the request runs, then one line per player as name  -  highscore
        // -  total.
        Assert.Equal("Sbírám data z internetu...", TextOf("list"));
        Until(() => TextOf("list").Split('\n').Contains("Petr  -  7  -  30"));
        Assert.Contains("Vegetable  -  900  -  900", TextOf("list").Split('\n'));
        Run("back");
        Assert.Equal("menu_scene", PlayerLoop.scene);

        Environment.SetEnvironmentVariable("http_proxy", NoServer);
        Run("load highscore_scene", "frames 1");
        Until(() => TextOf("list") == "Špatné připojení k internetu");
    }
}
