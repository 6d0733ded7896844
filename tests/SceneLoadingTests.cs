using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoadingTests
{
    static AdManager Ad() => new GameObject("Ad", typeof(AdManager)).GetComponent<AdManager>();

    [Fact]
    public void LoadManagerHoldsSchoolLevelUntilPreloadingThenUnlocksLevelTwo()
    {
        Build.Fresh("LoadingSchool");
        StaticVariables.WillyEnergy = 3;
        var ad = Ad();
        var loader = new GameObject("Loader", typeof(LoadManager)).GetComponent<LoadManager>();
        Build.Frames(10);
        Assert.Equal(100, StaticVariables.WillyEnergy);
        Assert.Equal("LoadingSchool", SceneManager.GetActiveScene().name);
        loader.preloadingFunc();
        Build.Frames();
        Assert.Equal("SchoolLevel", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel", 1));
    }
}
