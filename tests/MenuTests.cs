/*
 * Drives the scenes before a chapter: the timed moves from the intro to the main menu, and what
 * the menu's buttons, back key and slider do to the scene and the prefs.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ScenesGoFromTheVideoThroughTheSplashToTheMenuAndByButtons()
    {
        string movie = Path.Combine(Application.streamingAssetsPath, "splashvideo.mp4");
        // Printed catches the line Handheld.PlayFullScreenMovie logs, which shows the intro asked
        // for that video in the streaming assets.
        Assert.Contains("Playing movie " + movie, Printed(() => Load("Intro")));
        Game.Wait(0.2f);
        Assert.Equal("Splash", Scene);
        // The splash comes 0.2 s after the load and the main menu 6.8 s after it.
        Game.Wait(6.6f);
        Assert.Equal("MainMenu_Light", Scene);
        Do("press LoginButton");
        Assert.Equal("Login", Scene);
        Do("press BackButton", "press IntroButton");
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void MenuFollowsTheSavedProgress()
    {
        Load("MainMenu_Light");
        Assert.Equal("بازی جدید", Text("ProgressLabel"));
        Do("press StartButton");
        Assert.Equal("ep1 chap1", Scene);
        // Loading ep1 chap1 stores EpisodeProgress, which is enough to change the label and to
        // make Start open ContinuePanel instead of a scene.
        Load("MainMenu_Light");
        Assert.Equal("ادامه : فصل 1", Text("ProgressLabel"));
        Do("press StartButton");
        Assert.True(Shown("ContinuePanel"));
        Assert.False(Shown("MainPanel"));
    }

    [Fact]
    public void NewGameClearsTheChapterPrefsAndKeepsTheVolume()
    {
        PlayerPrefs.SetInt("5-15", 1);
        PlayerPrefs.SetFloat("MasterVolume", 0.5f);
        PlayerPrefs.SetString("EpisodeProgress", "ep1 chap2");
        Load("MainMenu_Light");
        Do("press StartButton");
        // The handler is called directly. Chapter keys such as "5-15" are gone at once, the volume
        // stays, and the chapter loads only on the next frame.
        Get<Button>("NewGameButton").onClick();
        Assert.False(PlayerPrefs.HasKey("5-15"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MasterVolume"));
        Game.Frame();
        Assert.Equal("ep1 chap1", Scene);
    }

    [Fact]
    public void MailOpensTheAddressAndTheBackKeyQuits()
    {
        Load("MainMenu_Light");
        Assert.Contains("Open URL: mailto:info@elbenex.example", Printed(() => Do("press MailButton")));
        Do("key Escape");
        Assert.False(Engine.Running);
    }

    [Fact]
    public void VolumeSliderSetsTheListenerAndMuteIconAndIsKept()
    {
        Load("MainMenu_Light");
        Assert.False(Get<Image>("MuteIcon").enabled);
        Do("slide VolumeSlider 0");
        Assert.True(Get<Image>("MuteIcon").enabled);
        Assert.Equal(0, AudioListener.volume);
        // A value of 0 mutes and turns on MuteIcon; 0.25 is still read after Quit and Reset on the
        // same folder.
        Do("slide VolumeSlider 0.25");
        Engine.Quit();
        Engine.Reset(folder);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("MasterVolume"));
    }

    [Fact]
    public void CreditsGoBackToTheMainPanel()
    {
        Load("MainMenu_Light");
        Do("press CreditsButton", "click CreditsBack");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("CreditsPanel"));
    }
}
