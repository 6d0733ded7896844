/*
 * Tests pausing, music and ads. Back builds a level's back-button object with an AdManager named
 * "Ad", a player and a music object, then runs one frame so their setup happens. Tests then press
 * Escape or pause the app and check the pause panel, Time.timeScale, AudioListener.pause and the
 * ad client's banner and interstitial counters.
 */
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    /// <summary>A level's back-button object with its pause panel, player and music, and the "Ad" object.</summary>
    static exit_on_back_android Back(bool mainMenu = false)
    {
        Build.Fresh();
        new GameObject("Ad", typeof(AdManager));
        var back = Build.Fill(new GameObject("back").AddComponent<exit_on_back_android>());
        back.main_menu = mainMenu;
        back.willy.AddComponent<PlayerDetection>();
        back.bg.AddComponent<AudioManager>();
        // One frame lets the components set up before any key is pressed.
        Build.Frames();
        return back;
    }

    /// <summary>
    /// Looked up by name because the scripts find the ad object the same way.
    /// </summary>
    static AdManager Ad() => GameObject.Find("Ad").GetComponent<AdManager>();

    [Fact]
    public void EscapePausesWithTheBannerAndResumes()
    {
        var back = Back();
        Engine.PressKey("escape");
        Build.Frames(2);
        Assert.True(back.pause_panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        // Pausing shows the banner; resuming hides it, shows one interstitial and leaves another
        // loaded.
        Assert.True(((StandInAdClient)Ad().banner).BannerShown);
        Engine.PressKey("escape");
        Build.Frames(2);
        Assert.False(back.pause_panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(((StandInAdClient)Ad().banner).BannerShown);
        Assert.Equal(1, ((StandInAdClient)Ad().interstitial).InterstitialsShown);
        Assert.True(((StandInAdClient)Ad().interstitial).IsLoaded());
    }

    [Fact]
    public void EscapeOverTheOpenWeaponMenuDoesNothingUntilGameplayClosesIt()
    {
        var back = Back();
        var player = back.willy.GetComponent<PlayerDetection>();
        player.WeaponSelectionMenuOn();
        Engine.PressKey("escape");
        Build.Frames(2);
        // While the weapon menu is open, Escape opens no panel; time is already frozen at 0 by the
        // menu.
        Assert.Equal((false, 0f), (back.pause_panel.activeSelf, Time.timeScale));
        player.Gameplay();
        Engine.PressKey("escape");
        Build.Frames(2);
        // After Gameplay closes the menu, the first Escape pauses and the second resumes at normal
        // speed.
        Assert.Equal((true, 0f), (back.pause_panel.activeSelf, Time.timeScale));
        Engine.PressKey("escape");
        Build.Frames(2);
        Assert.Equal((false, 1f), (back.pause_panel.activeSelf, Time.timeScale));
    }

    [Fact]
    public void EscapeInTheMainMenuQuits()
    {
        var back = Back(mainMenu: true);
        // The flag is cleared first, so its being set can only come from this key press.
        Application.quitRequested = false;
        Engine.PressKey("escape");
        Build.Frames();
        Assert.True(Application.quitRequested);
        Assert.False(back.pause_panel.activeSelf);
    }

    [Fact]
    public void TheAppGoingToTheBackgroundPausesOnce()
    {
        var back = Back();
        Engine.PauseApp(true);
        // The pause holds on three frames in a row, so going to the background pauses once and
        // nothing toggles it back.
        for (int i = 0; i < 3; i++)
        {
            Build.Frames();
            Assert.True(back.pause_panel.activeSelf);
            Assert.Equal(0, Time.timeScale);
        }
    }

    [Fact]
    public void MutedMusicStaysPaused()
    {
        var music = Back().bg.GetComponent<AudioManager>();
        // Muting first means the PlayMusic call must not unpause the listener; unmuting does.
        music.AudioManage(true);
        music.PlayMusic();
        Assert.True(AudioListener.pause);
        music.AudioManage(false);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SoundScriptPicksTheTrackFromTheGameState()
    {
        Build.Fresh();
        var sound = new GameObject("bg", typeof(AudioSource)).AddComponent<soundScript>();
        sound.audioArray = new[] { new AudioClip("calm", 60), new AudioClip("fight", 60), new AudioClip("boss", 60) };
        var source = sound.GetComponent<AudioSource>();
        // With no enemies, the calm clip plays.
        Build.Frames();
        Assert.Same(sound.audioArray[0], source.clip);
        // Two spawned enemies switch the clip to the fight track.
        StaticVariables.EnemyNo_Instatntiate = 2;
        Build.Frames();
        Assert.Same(sound.audioArray[1], source.clip);
        // Toughness 5 switches to the boss track, which must be playing.
        StaticVariables.GameLogicTough = 5;
        Build.Frames();
        Assert.Same(sound.audioArray[2], source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void WatchingTheVideoAdGivesFiveGemsOnce()
    {
        Build.Fresh();
        var ad = new GameObject("Ad", typeof(AdManager));
        new GameObject("diamondText", typeof(RectTransform), typeof(Text));
        var video = new GameObject("video").AddComponent<CallVideoAdd>();
        video.adObject = ad;
        Build.Frames();
        video.CallAd();
        Build.Frames(3);
        // One watched video adds 5 gems to the total and updates the text.
        Assert.Equal(5, StaticVariables.DiamonNo);
        Assert.Equal("x 5", GameObject.Find("diamondText").GetComponent<Text>().text);
        // The 5 must survive a reset, so it was written to PlayerPrefs.
        Engine.Reset("Home");
        Assert.Equal(5, PlayerPrefs.GetInt("DiamonNo", 0));
    }
}
