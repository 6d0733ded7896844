/*
 * Tests the player's health flow against the shared StaticVariables globals. Each test starts from
 * Build.Fresh, adds a player with Build.Player, then drives hits, deaths, revival, health packs,
 * view shake and falls through direct calls, SendMessage and Build.Frames. The results are read
 * from the globals and from what the scene shows: the energy bar's anchored position, the Main
 * Camera's GrayscaleEffect and the UI panels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests
{
    /// <summary>
    /// Read on every access, so each test sees the bar of its own fresh scene and not a bar cached
    /// from an earlier test.
    /// </summary>
    static RectTransform Bar => StaticVariables.EnergyLevel;

    static bool Grey => GameObject.Find("Main Camera").GetComponent<GrayscaleEffect>().enabled;

    [Fact]
    public void HitsLowerEnergyAndTheBarByTheirDamage()
    {
        Build.Fresh();
        var p = Build.Player();
        // Checks that the global points at the scene's EnergyLevel object, so the later bar
        // positions really describe the visible bar.
        Assert.Same(GameObject.Find("EnergyLevel").transform, Bar);
        p.SendMessage("WillyGotHit", 30);
        // 100 − 30 = 70, and the bar sits at y −30: it drops one unit per energy point lost.
        Assert.Equal((70, -30f, true), (StaticVariables.WillyEnergy, Bar.anchoredPosition.y, StaticVariables.WillyReactionEffects));
        StaticVariables.WillyReactionEffects = false;
        // The flag is cleared first so the next check shows that neither call sets it again. The
        // expected 55 means these two calls take 15 off 70 together, and the bar follows to −45.
        p.OnlyGotHit(10);
        p.OnParticleCollision(null);
        Assert.Equal((55, -45f, false), (StaticVariables.WillyEnergy, Bar.anchoredPosition.y, StaticVariables.WillyReactionEffects));
    }

    [Fact]
    public void AHitBelowZeroKillsAndTheAfterDeathUiFollows()
    {
        Build.Fresh();
        var p = Build.Player();
        // 100 leaves exactly zero, which still counts as alive. Only the next point pushes energy
        // below zero and triggers death.
        p.WillyGotHit(100);
        Assert.False(StaticVariables.willyDead);
        p.WillyGotHit(1);
        Assert.True(StaticVariables.willyDead && Grey && !p.normal_ui.activeSelf);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(p.GetComponent<Animator>().GetBool("DieTrigger"));
        // The after-death panel must still be hidden 410 frames in and shown by frame 430.
        Build.Frames(410);
        Assert.False(p.after_death_ui.activeSelf);
        Build.Frames(20);
        Assert.True(p.after_death_ui.activeSelf);
    }

    [Fact]
    public void ResumeLifeRestoresEnergyBarTimeAndCamera()
    {
        Build.Fresh();
        PlayerPrefs.SetInt("DiamonNo", 20);
        var p = Build.Player();
        p.WillyGotHit(120);
        Build.Frames(200);
        // A hit that lands after death schedules no second after-death panel.
        p.OnParticleCollision(null);
        Build.Frames(300);
        p.ResumeLife();
        // Revival must bring back all four values together: full energy, bar at its top, normal
        // time and no greyscale.
        Assert.Equal((100, 0f, 1f, false), (StaticVariables.WillyEnergy, Bar.anchoredPosition.y, Time.timeScale, Grey));
        Assert.True(p.normal_ui.activeSelf && !p.after_death_ui.activeSelf);
        // Waits well past the delay that first showed the panel, so no panel scheduled before the
        // revival may reappear.
        Build.Frames(200);
        Assert.False(p.after_death_ui.activeSelf);
    }

    [Fact]
    public void AHealthPackHealsFiveUpTo100AndGoes()
    {
        Build.Fresh();
        var p = Build.Player();
        // 98 + 5 would be 103, so the check at 100 shows that healing is capped.
        p.WillyGotHit(2);
        var pack = Build.Inactive("HealthPack");
        pack.AddComponent<BoxCollider>().isTrigger = true;
        pack.AddComponent<HealthPack>().heat_effect = Engine.Prefab("heat");
        pack.SetActive(true);
        Build.Frames(2);
        Assert.Equal((100, 0f), (StaticVariables.WillyEnergy, Bar.anchoredPosition.y));
        Assert.Contains(Engine.Objects(), g => g.name == "heat(Clone)");
        Build.Frames(5);
        // A destroyed object compares equal to null through Unity's overloaded ==, so this shows
        // the pack removed itself.
        Assert.True(pack == null);
    }

    [Fact]
    public void AHitShakesTheViewOnceAndSpillsBlood()
    {
        Build.Fresh();
        var view = Build.Inactive("view").AddComponent<WillyReactionEffects>();
        view.BloodSpawnArea = new GameObject("blood area");
        view.BloodPrefab = Engine.Prefab("blood").transform;
        view.gameObject.SetActive(true);
        StaticVariables.WillyReactionEffects = true;
        Build.Frames();
        // The view starts at the origin, so any offset after one frame shows the shake has begun.
        Assert.NotEqual(Vector3.zero, view.transform.position);
        Assert.Single(Engine.Objects(), g => g.name == "blood(Clone)");
        Build.Frames(20);
        // Twenty frames later there is still a single blood clone, so one hit spills blood only
        // once.
        Assert.Single(Engine.Objects(), g => g.name == "blood(Clone)");
        var still = view.transform.position;
        Build.Frames();
        Assert.Equal(still, view.transform.position);
    }

    [Fact]
    public void AFallPutsThePlayerBackHalfAboveTheStartAndReselectsTheWeapon()
    {
        Build.Fresh("Graveyard");
        var p = Build.Player();
        p.ShotGunSelect();
        p.WeaponsArray[2].SetActive(false);
        // y −0.3 is below the floor, and the next frame must put the player at y 0.5 with x and z
        // kept. The shotgun was hidden by hand, so seeing it active again shows the fall
        // reselected it.
        p.transform.position = new Vector3(1, -0.3f, 2);
        Build.Frames();
        Assert.Equal(new Vector3(1, 0.5f, 2), p.transform.position);
        Assert.True(p.WeaponsArray[2].activeSelf);
    }
}
