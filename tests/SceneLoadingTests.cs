/*
 * Tests scene transitions: loading screens, cutscene players, the cutscene director, restart and
 * home buttons, trigger lines and timed scene changes. Each test starts from a named scene with
 * Build.Fresh, adds the component, advances frames and checks the active scene name, PlayerPrefs
 * keys and the ad client's interstitial count.
 */
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoadingTests
{
    /// <summary>
    /// Creates the "Ad" object and returns its interstitial client, so a test can count the
    /// interstitials shown.
    /// </summary>
    static StandInAdClient Ad() => (StandInAdClient)new GameObject("Ad", typeof(AdManager)).GetComponent<AdManager>().interstitial;

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void LoadManagerHoldsSchoolLevelUntilPreloadingThenUnlocksLevelTwo()
    {
        Build.Fresh("LoadingSchool");
        StaticVariables.WillyEnergy = 3;
        var ad = Ad();
        var loader = new GameObject("Loader", typeof(LoadManager)).GetComponent<LoadManager>();
        Build.Frames(10);
        // While waiting, the loader resets energy to 100 but stays on its own scene.
        Assert.Equal(100, StaticVariables.WillyEnergy);
        Assert.Equal("LoadingSchool", Scene);
        loader.preloadingFunc();
        Build.Frames();
        Assert.Equal("SchoolLevel", Scene);
        // Read with a default of 1, so 2 shows the loader raised the unlock for level two.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel", 1));
        Assert.Equal(1, ad.InterstitialsShown);
    }

    [Fact]
    public void LoadManager1GoesToGraveyardAndNeverLowersAHigherUnlock()
    {
        Build.Fresh("LoadingGraveyard");
        PlayerPrefs.SetInt("UnlockLevel", 4);
        Ad();
        var loader = new GameObject("Loader", typeof(LoadManager1)).GetComponent<LoadManager1>();
        Build.Frames(10);
        Assert.Equal("LoadingGraveyard", Scene);
        loader.preloadingFunc();
        Build.Frames();
        Assert.Equal("Graveyard", Scene);
        // The unlock was already 4, so loading Graveyard must leave it there and not lower it.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockLevel", 1));
    }

    static GameObject LoadingImage(string scene)
    {
        Build.Fresh(scene);
        var image = new GameObject("loading");
        new GameObject("Cut", typeof(PlayCutScene)).GetComponent<PlayCutScene>().loadImg = image;
        return image;
    }

    [Theory]
    [InlineData("LoadingSecondCutScene", "SecondCutscene", "")]
    [InlineData("LoadingHell", "Hell", "cutscene2.mp4")]
    [InlineData("LoadingHome", "Home", "cutscene1.mp4")]
    public void PlayCutSceneGoesWhereItsOwnSceneSays(string from, string to, string movie)
    {
        var image = LoadingImage(from);
        Build.Frames(3);
        // By frame 3 the loading image has turned to 30° about z, and by frame 6 the target scene
        // is active.
        Assert.Equal(30f, image.transform.eulerAngles.z, 2);
        Build.Frames(3);
        Assert.Equal(to, Scene);
        // Each row names the movie expected for its start scene; the empty string means none is
        // played.
        Assert.Equal(movie, string.Join(",", Handheld.played));
    }

    [Fact]
    public void PlayCutScenePlaysEachMovieOnlyWhileItsFlagAllows()
    {
        LoadingImage("LoadingHell");
        Build.Frames(6);
        // Playing the Hell cutscene sets its flag to 1 and the unlock to 4.
        Assert.Equal(1, PlayerPrefs.GetInt("LastCutScenePlay"));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockLevel"));
        Handheld.played.Clear();
        SceneManager.LoadScene("LoadingHell");
        Build.Frames();
        new GameObject("Cut", typeof(PlayCutScene)).GetComponent<PlayCutScene>().loadImg = new GameObject("loading");
        Build.Frames(6);
        // With the flag set, a second visit to LoadingHell plays nothing.
        Assert.Empty(Handheld.played);

        LoadingImage("LoadingHome");
        // EyeBlink at 1 makes the Home route skip its movie and show one interstitial instead.
        PlayerPrefs.SetInt("EyeBlink", 1);
        var ad = Ad();
        Build.Frames(6);
        Assert.Empty(Handheld.played);
        Assert.Equal(1, ad.InterstitialsShown);
        Assert.Equal("Home", Scene);
    }

    /// <summary>
    /// The camera's animator states in playback order; the director must follow the whole chain.
    /// </summary>
    static readonly string[] Chain = { "scene1-1", "scene1-2", "scene1-2x", "scene1-2 0", "scene6-0", "scene1-2 0 1", "scene6-1",
        "scene6-1x", "scene6-2", "scene6-2x", "scene6-3", "scene6-6", "scene6-7", "scene6-8", "scene6-9", "scene6-9x", "scene6-9x2",
        "scene6-11", "scene6-11 0", "scene6-11 1", "scene6-11x", "scene6-12", "scene6-13", "scene6-14" };

    static director Director()
    {
        Build.Fresh("SecondCutscene");
        var d = Build.Inactive("director").AddComponent<director>();
        d.camera1 = new GameObject("camera", typeof(Animator));
        d.willy = new GameObject("willy", typeof(Animator));
        d.willy2 = new GameObject("willy2", typeof(Animator));
        d.satan = new GameObject("satan", typeof(Animator));
        // Each state is followed by an empty entry, so the chain reads state, gap, state, and so
        // on.
        Build.States(d.camera1.GetComponent<Animator>(), Chain.SelectMany(s => new[] { s, "" }).ToArray());
        Build.Fill(d).gameObject.SetActive(true);
        return d;
    }

    [Fact]
    public void DirectorRunsTheCameraChainToItsEndMessageAndHome()
    {
        var d = Director();
        Build.Frames(670);
        // By frame 670 the end message shows, still in the cutscene scene, and 130 frames later
        // Home is loaded.
        Assert.True(d.text_msg.gameObject.activeSelf);
        Assert.Equal("SecondCutscene", Scene);
        Build.Frames(130);
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void DirectorSkipGoesHomeAtOnce()
    {
        Director().skip();
        Build.Frames();
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void RestartLevelReloadsTheSceneAndGoToHomeLoadsMainMenuBothWithTheStateReset()
    {
        Build.Fresh("SchoolLevel");
        var player = Build.Player();
        StaticVariables.reviveGemAmount = 60;
        StaticVariables.WeaponState[3] = 2;
        Time.timeScale = 0;
        player.RestartLevel();
        Build.Frames();
        Assert.Equal("SchoolLevel", Scene);
        Assert.True(player == null);
        // A restart sets all seven weapon states to 0 and the revive price back to 20, and
        // unfreezes time.
        Assert.Equal(new int[7], StaticVariables.WeaponState);
        Assert.Equal(20, StaticVariables.reviveGemAmount);
        Assert.Equal(1f, Time.timeScale);

        Build.Player().GoToHome();
        Build.Frames();
        Assert.Equal("MainMenu", Scene);
        // Going home leaves no energy bar referenced.
        Assert.Null(StaticVariables.EnergyLevel);
    }

    [Fact]
    public void WalkingIntoTheHellLineLoadsHell()
    {
        Build.Fresh("Graveyard");
        Build.Player();
        // The trigger line stands at the origin with the player, so entering it within two frames
        // loads Hell.
        new GameObject("Hell_Line", typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
        Build.Frames(2);
        Assert.Equal("Hell", Scene);
    }

    [Theory]
    [InlineData(0, "LoadingSecondCutScene")]
    [InlineData(1, "LoadingHell")]
    public void ToHellPlaysTheLastCutSceneOnlyOnce(int played, string next)
    {
        var controller = Build.Controller("Graveyard");
        // With the flag 0 the last cutscene has not played, so ToHell goes through it; with 1 it
        // loads Hell's loading scene directly.
        PlayerPrefs.SetInt("LastCutScenePlay", played);
        controller.ToHell();
        Build.Frames();
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void TeleportEndLoadsTheSchoolAfterFourSeconds()
    {
        Build.Fresh();
        new GameObject("teleport", typeof(TelePortEnd));
        // Still Home at frame 195 and on LoadingSchool by 205.
        Build.Frames(195);
        Assert.Equal("Home", Scene);
        Build.Frames(10);
        Assert.Equal("LoadingSchool", Scene);
    }

    [Fact]
    public void EnableCreditMovesTheCameraThenShowsTheCreditsFourSecondsLater()
    {
        Build.Fresh("Credits");
        var credit = new GameObject("camera", typeof(EnableCredit)).GetComponent<EnableCredit>();
        credit.CreditPanel = Build.Inactive("credits");
        Build.Frames(61);
        // By frame 61 the camera has moved to (0, 1, 0.1). The panel is still hidden at frame 260
        // and shows by 262.
        Assert.Equal(new Vector3(0, 1f, 0.1f), credit.transform.position);
        Build.Frames(199);
        Assert.False(credit.CreditPanel.activeSelf);
        Build.Frames(2);
        Assert.True(credit.CreditPanel.activeSelf);
    }

    [Fact]
    public void CamAnimscriptSwitchesCamerasOpensTheGateAtTheThirdAndLoadsTheHellCutScene()
    {
        Build.Fresh("LastScene");
        var cams = new GameObject("cams", typeof(CamAnimscript)).GetComponent<CamAnimscript>();
        cams.cams = new[] { new GameObject("c0"), Build.Inactive("c1"), Build.Inactive("c2"), Build.Inactive("c3") };
        cams.Gate = Build.Inactive("gate");
        cams.CamSwitch();
        // Each CamSwitch activates the next camera and hides the current one. The gate stays
        // closed after the first switch and opens with the third.
        Assert.True(cams.cams[1].activeSelf && !cams.cams[0].activeSelf && !cams.Gate.activeSelf);
        cams.CamSwitch();
        cams.CamSwitch();
        Assert.True(cams.cams[3].activeSelf && cams.Gate.activeSelf);
        cams.LoadCutScene();
        Build.Frames();
        Assert.Equal("LoadingHell", Scene);
    }
}
