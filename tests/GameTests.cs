/*
 * Drives the example program end to end. f_Run sets LANG, optionally deletes the PlayerPrefs file,
 * points Engine.Out at a fresh StringWriter and boots Program.Scenes, and then each text command
 * goes through Program.Do. Assertions read the printed lines and look objects up by name through
 * Program.GameObjectNamed. Runs with _newInstall false keep PlayerPrefs.txt, so several f_Run
 * calls in one test count as successive starts of an installed game. Engine state, LANG and the
 * prefs file are shared by the whole process, so the tests rely on xUnit running the tests of one
 * class one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job played as a user types it into the example, through its scenes and the engine stand-in.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Five seconds gets past the splash, which the first test expects to load level 1 between 3.9
    /// and 4.1 seconds after boot.
    /// </summary>
    private const string k_Menu = "wait 5";
    /// <summary>
    /// Replaced on every f_Run, so f_Printed sees only the output of the latest start.
    /// </summary>
    private StringWriter m_Out;

    /// <summary>
    /// One start of the program on a machine in that language; a new install has no PlayerPrefs.
    /// </summary>
    private void f_Run(bool _newInstall, string _lang, params string[] _commands)
    {
        // Set before Boot because Application.systemLanguage reads LANG each time it is asked.
        Environment.SetEnvironmentVariable("LANG", _lang);
        if (_newInstall)
        {
            File.Delete("PlayerPrefs.txt");
        }
        Engine.Out = m_Out = new StringWriter();
        Engine.Boot(Program.Scenes);
        f_Do(_commands);
    }

    private static void f_Do(params string[] _commands)
    {
        Array.ForEach(_commands, Program.Do);
    }

    private List<string> f_Printed()
    {
        // Splitting into whole lines lets Contains and FindAll match complete messages, and the
        // trailing newline leaves one empty last entry.
        return new List<string>(m_Out.ToString().Split(Environment.NewLine));
    }

    private static GameObject f_Get(string _name)
    {
        return Program.GameObjectNamed(_name);
    }

    private static GameObject f_Location()
    {
        // Only the active one counts, because the rounds test expects a finished location to turn
        // inactive.
        return Engine.Objects.Find(o => o.name.StartsWith("Location") && o.activeInHierarchy);
    }

    /// <summary>
    /// Drags the part on row p (0 top) to the outline on row to, and lets it land.
    /// </summary>
    private static void f_Drag(int p, int to)
    {
        // Rows are 200 pixels apart, starting from y 560. With p 1 and to 0, the press is at (140,
        // 360) and the release at (840, 560). ScreenToWorldPoint turns these into 5 units left of
        // the camera at its height, and 2 units right and 2 up of it. The waits give the drag and
        // the landing time to finish.
        f_Do("down 140 " + (560 - 200 * p), "move 840 " + (560 - 200 * to), "wait 1", "up", "wait 1");
    }

    [Fact]
    public void Splash_FadesIn_ThenAfter3sFadesOutAndLoadsMenu()
    {
        f_Run(true, "en_US.UTF-8", "wait 2");
        Assert.Equal(0, f_Get("Dark").GetComponent<SpriteRenderer>().color.a);
        f_Do("wait 1.9");
        // LoadLevel 1 must fall between 3.9 and 4.1 seconds after boot.
        Assert.DoesNotContain("LoadLevel 1", f_Printed());
        f_Do("wait 0.2");
        Assert.Contains("LoadLevel 1", f_Printed());
        Assert.NotNull(f_Get("Menu"));
    }

    [Fact]
    public void KeptObject_OutlivesTheSplash()
    {
        f_Run(true, "en_US.UTF-8", k_Menu);
        Assert.Null(f_Get("Start"));
        Assert.NotNull(f_Get("Kept"));
    }

    [Theory]
    [InlineData("ru_RU.UTF-8", "Тебе Понравилась игра?!", "rate_rus")]
    [InlineData("uk_UA.UTF-8", "Тебе Понравилась игра?!", "rate_rus")]
    [InlineData("ja_JP.UTF-8", "Did you like the game?!", "rate_eng")]
    public void Language_PicksThePromptsLabelsAndClip(string _lang, string _label, string _clip)
    {
        f_Run(true, _lang, k_Menu);
        // The first run only counts a start, so the exit click happens on the second start, when
        // the prompt and its label are shown. ja is not in the stub's language list, so it comes
        // back as Unknown and gets the English text.
        f_Run(false, _lang, k_Menu, "click 1040 110");
        Assert.Equal(_label, f_Get("Label0").GetComponent<TextMesh>().text);
        Assert.Contains("PlayClipAtPoint " + _clip, f_Printed());
    }

    [Fact]
    public void Play_FadesOutThenLoadsPuzzle_AndEachSceneLogsItsScreen()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 340 110", "wait 0.5");
        Assert.DoesNotContain("LoadLevel 2", f_Printed());
        f_Do("wait 0.7");
        Assert.Contains("LoadLevel 2", f_Printed());
        Assert.NotNull(f_Get("Game"));
        Assert.Contains("LogScreen menu", f_Printed());
        Assert.Contains("LogScreen game", f_Printed());
    }

    [Fact]
    public void Links_OpenTheirAddresses_AndRateKeepsThePromptAway()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 440 110", "click 640 110", "click 540 110");
        string[] _urls = { "market://search?q=pub:Example+Studio", "market://details?id=", "market://details?id=com.examplestudio.universe" };
        Assert.Equal(_urls, f_Printed().FindAll(l => l.StartsWith("OpenURL ")).ConvertAll(l => l.Substring(8)));
        // After the rate link, the next start's exit is expected to quit directly instead of
        // showing the prompt.
        f_Run(false, "en_US.UTF-8", k_Menu, "click 1040 110");
        Assert.Contains("Quit", f_Printed());
    }

    [Fact]
    public void Sound_MutesEveryClipAndSwapsItsSprite_SecondPressUndoes()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 940 110", "click 740 110");
        Assert.Equal("sound_off", f_Get("Sound").GetComponent<SpriteRenderer>().sprite.name);
        // Only one blink is expected in all, because the first sound press mutes the blink that
        // follows it.
        Assert.Single(f_Printed().FindAll(l => l == "PlayClipAtPoint blink"));
        f_Do("click 940 110", "click 740 110");
        Assert.Equal("sound_on", f_Get("Sound").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, f_Printed().FindAll(l => l == "PlayClipAtPoint blink").Count);
    }

    [Fact]
    public void Exit_QuitsOnFirstAndThirdMenuStart_EscapeQuits()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 1040 110");
        Assert.Contains("Quit", f_Printed());
        f_Run(false, "en_US.UTF-8", k_Menu, "escape");
        Assert.Contains("Quit", f_Printed());
        f_Run(false, "en_US.UTF-8", k_Menu, "click 1040 110");
        Assert.Contains("Quit", f_Printed());
        // On the third start the prompt is expected to stay at y 8, while the second-start test
        // sees it slide down to 0.
        Assert.Equal(8, f_Get("RateUs").transform.position.y);
    }

    [Fact]
    public void Exit_OnSecondStartSlidesThePromptIn_OkOpensStore_ExitQuits()
    {
        f_Run(true, "en_US.UTF-8", k_Menu);
        f_Run(false, "en_US.UTF-8", k_Menu, "click 1040 110", "click 640 110");
        Assert.DoesNotContain("Quit", f_Printed());
        Assert.DoesNotContain("OpenURL market://details?id=", f_Printed());
        // Right after the prompt appears, its OK button takes no clicks, and a second later the
        // prompt has slid to y 0.
        Assert.False(f_Get("Rate_Ok").GetComponent<BoxCollider>().enabled);
        f_Do("wait 1");
        Assert.Equal(0, f_Get("RateUs").transform.position.y);
        // Pressing shrinks the OK button to 0.93, and only the release opens the store.
        f_Do("down 490 210");
        Assert.Equal(0.93f, f_Get("Rate_Ok").transform.localScale.x);
        f_Do("up");
        Assert.Equal(1, f_Get("Rate_Ok").transform.localScale.x);
        Assert.Contains("OpenURL market://details?id=com.examplestudio.universe", f_Printed());
        f_Do("click 790 210");
        Assert.Contains("Quit", f_Printed());
    }

    [Fact]
    public void Promo_ShowsOnFirstRunOnly_OpensStore_Closes()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 640 360", "click 1040 660");
        Assert.Contains("OpenURL market://details?id=com.examplestudio.TestYourMemory", f_Printed());
        Assert.False(f_Get("PromoPanel").activeInHierarchy);
        f_Run(false, "en_US.UTF-8", k_Menu);
        Assert.False(f_Get("PromoPanel").activeInHierarchy);
    }

    [Fact]
    public void ButtonFeedback_ShrinksOnPressActsOnRelease_ButtonClickIsBrief()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "down 440 110");
        Assert.Equal(0.9f, f_Get("Site").transform.localScale.x);
        Assert.DoesNotContain("eSite", f_Printed());
        f_Do("up");
        Assert.Equal(1, f_Get("Site").transform.localScale.x);
        Assert.Contains("eSite", f_Printed());
        // Called directly rather than through a click: the button dips to 0.93 and is back at 1
        // within 0.15 seconds.
        f_Get("Rate_Exit").GetComponent<buttonScale>().buttonClick();
        f_Do("wait 0.1");
        Assert.Equal(0.93f, f_Get("Rate_Exit").transform.localScale.x);
        f_Do("wait 0.05");
        Assert.Equal(1, f_Get("Rate_Exit").transform.localScale.x);
    }

    [Fact]
    public void AdPacing_AtMostOneInterstitialIn90sFromMenuStart()
    {
        f_Run(true, "en_US.UTF-8", k_Menu);
        // Calls come at 0 seconds, 89 seconds and twice after 90.1 seconds from here. Neither of
        // the first two may show an ad, and exactly one of the last two must.
        C_MainMenu.f_StartInter();
        f_Do("wait 89");
        C_MainMenu.f_StartInter();
        Assert.DoesNotContain("ShowFullscreenBanner", f_Printed());
        f_Do("wait 1.1");
        C_MainMenu.f_StartInter();
        C_MainMenu.f_StartInter();
        Assert.Single(f_Printed().FindAll(l => l == "ShowFullscreenBanner"));
    }

    [Fact]
    public void Drag_NearItsOutlineLands_ElsewhereFliesBackHome()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 340 110", "wait 2");
        // Location names carry their id after the eight letters of "Location", and the parts and
        // outlines share that id.
        string _id = f_Location().name.Substring(8);
        GameObject _part = f_Get("Part" + _id + "_1");
        // The part on row 1 dropped on row 0's outline is expected back home at (-5, 0, 0) with
        // scale 0.6, and with no drop sound.
        f_Drag(1, 0);
        Assert.Equal(new Vector3(-5, 0, 0), _part.transform.position);
        Assert.Equal(0.6f, _part.transform.localScale.x);
        Assert.DoesNotContain("PlayClipAtPoint drop", f_Printed());
        f_Drag(1, 1);
        Assert.Contains("PlayClipAtPoint drop", f_Printed());
        Assert.Null(f_Get("Part" + _id + "_1"));
        Assert.Equal(Color.white, f_Get("Outline" + _id + "_1").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void Rounds_FinishedLocationGivesWayToAnUnplayedOne_After14PuzzleRestarts_EscapeToMenu()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 340 110", "wait 2");
        HashSet<string> _played = new HashSet<string>();
        for (int i = 0; i < 14; i++)
        {
            GameObject _location = f_Location();
            Assert.True(_played.Add(_location.name));
            f_Drag(0, 0);
            f_Drag(1, 1);
            f_Drag(2, 2);
            // A solved location is expected to stay for at least 6 seconds and be gone by 7.5.
            f_Do("wait 6");
            Assert.True(_location.activeInHierarchy);
            f_Do("wait 1.5");
            // The last round is excepted because that finish is expected to reload the puzzle
            // scene. The stub then drops the old objects from Engine.Objects without clearing
            // their active flag, so activeInHierarchy stays true.
            Assert.True(i == 13 || !_location.activeInHierarchy);
        }
        List<string> _printed = f_Printed();
        // Thirteen victories and two loads of level 2 (the Play click and one restart) mean the
        // fourteenth finish restarts the puzzle instead of celebrating.
        Assert.Equal(13, _printed.FindAll(l => l == "PlayClipAtPoint victory").Count);
        Assert.Equal(13, _printed.FindAll(l => l == "Play Particles").Count);
        Assert.Equal(2, _printed.FindAll(l => l == "LoadLevel 2").Count);
        Assert.Contains("ShowFullscreenBanner", _printed);
        f_Do("escape");
        // The second LoadLevel 1 comes from the escape, and the first came from the splash.
        Assert.Equal(2, f_Printed().FindAll(l => l == "LoadLevel 1").Count);
    }

    [Fact]
    public void ParticleRenderer_TakesItsSortingLayerAndOrder()
    {
        f_Run(true, "en_US.UTF-8", k_Menu, "click 340 110", "wait 2");
        Renderer _renderer = f_Get("Particles").GetComponent<ParticleSystem>().renderer;
        Assert.Equal("Front", _renderer.sortingLayerName);
        Assert.Equal(5, _renderer.sortingOrder);
    }
}
