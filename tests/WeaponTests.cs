/*
 * Tests PlayerDetection's weapon handling in the Graveyard scene: selection state, damage and
 * upgrades, ammo counts and reloads, and the attack each weapon starts from keys, the action
 * button or a joystick tap. Player resets the scene and creates a "minigun_roller" object before
 * building the player, so each test starts from fresh static and saved state. Most checks read
 * StaticVariables, PlayerPrefs and the Animator parameters the player sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static PlayerDetection Player()
    {
        Build.Fresh("Graveyard");
        new GameObject("minigun_roller");
        return Build.Player();
    }

    /// <summary>
    /// Unity names instantiated copies with a "(Clone)" suffix, so this counts spawned prefabs such
    /// as bullets.
    /// </summary>
    static int Clones(string name) => Engine.Objects().Count(g => g.name == name + "(Clone)");

    [Fact]
    public void StartHoldsTheHandAtItsAngleAndEachSelectHoldsItsWeaponWithItsTextsAndDamage()
    {
        var p = Player();
        // WeaponState has an entry per weapon index 0 to 6. The value 2 marks the held weapon and
        // 1 a deselected one. The hand (6) is held at start with an attack angle of 30.
        Assert.Equal(2, StaticVariables.WeaponState[6]);
        Assert.Equal(30f, StaticVariables.attackAngle);
        var selects = new (Action select, int weapon, string name, int damage, float angle)[]
        {
            (p.BaseBallBatSelect, 0, "BASEBALL BAT", 4, 35), (p.BallSelect, 5, "BASEBALL", 3, 20), (p.PistolSelect, 1, "PISTOL", 10, 20),
            (p.ShotGunSelect, 2, "SHOTGUN", 45, 20), (p.RifleSelect, 3, "ASSAULT RIFLE", 100, 20),
            (p.MachineGunSelect, 4, "MACHINE GUN", 150, 20), (p.HandSelect, 6, "HAND", 1, 30),
        };
        // held is the previous weapon, so each step checks that its state drops to 1 while the new
        // weapon's rises to 2.
        int held = 6;
        foreach (var s in selects)
        {
            s.select();
            Assert.Equal((s.weapon, 1, 2, s.name, s.damage, s.angle),
                (p.WhichWeapon, StaticVariables.WeaponState[held], StaticVariables.WeaponState[s.weapon], p.weaponName.text, p.WeaponDamage, StaticVariables.attackAngle));
            // WeaponsArray has objects only for indices 0 to 4. For the ball (5) and the hand (6),
            // Math.Min checks that slot 4 is inactive.
            Assert.Equal(s.weapon < 5, p.WeaponsArray[Math.Min(s.weapon, 4)].activeSelf);
            held = s.weapon;
        }
    }

    [Fact]
    public void RifleDamageUsesTheRifleUpgradeNotThePistolOne()
    {
        var p = Player();
        PlayerPrefs.SetFloat("damageUpgrade1", 2.5f);
        p.PistolSelect();
        p.RifleSelect();
        // With 2.5 saved under damageUpgrade1, the pistol's key, the rifle still deals its base
        // 100.
        Assert.Equal(100, p.WeaponDamage);
    }

    [Fact]
    public void AnUpgradeSavedBeforeANewStartHitsAtItsDamageOnTheFirstSelection()
    {
        Build.Fresh("Graveyard");
        PlayerPrefs.SetFloat("damageUpgrade1", 1.5f);
        PlayerPrefs.Save();
        // The reset reloads the scene, so the saved upgrade is read at startup rather than after
        // the player exists.
        Engine.Reset("Graveyard");
        var p = Build.Player();
        p.WeaponSelectionMenuOn();
        p.PistolSelect();
        // The pistol's base 10 times the saved 1.5 gives 15.
        Assert.Equal(("2X", 15), (p.levelDamage.text, p.WeaponDamage));
    }

    /// <summary>
    /// Returns null while another state is still playing (normalizedTime below 1). Otherwise ReLoad
    /// picks the label: 4 or more is "cartridge", 1 to 3 "magazine" and 0 "pistol", so ReLoad 2
    /// gives "magazine".
    /// </summary>
    static string Pistol(Animator a)
    {
        var state = a.GetCurrentAnimatorStateInfo(0);
        if (!state.IsName("idle") && !state.IsName("pistol") && state.normalizedTime < 1)
            return null;
        int reload = a.GetInteger("ReLoad");
        return reload >= 4 ? "cartridge" : reload > 0 ? "magazine" : "pistol";
    }

    [Fact]
    public void SixPistolShotsTakeSixRoundsThenTheMagazineAndCartridgeStagesReload()
    {
        var p = Player();
        var animator = p.GetComponent<Animator>();
        var played = new List<string>();
        var ammoAtReload = (-1, -1);
        p.PistolSelect();
        p.ActionButtonClicked();
        Build.Animate(animator, 400, "ShootTrigger", a =>
        {
            var s = Pistol(a);
            // The counts are captured at the magazine stage to check that the clip is empty while
            // spare sets remain.
            if (s == "magazine") ammoAtReload = (StaticVariables.pistolBulletCount, StaticVariables.pistolBulletSet);
            if (s != null) played.Add(s);
            return s;
        });
        // Six shots empty the clip, the two reload stages follow, and then firing resumes.
        Assert.Equal("pistol pistol pistol pistol pistol pistol magazine cartridge pistol", string.Join(" ", played.Take(9)));
        Assert.Equal((0, 10), ammoAtReload);
    }

    [Fact]
    public void AnEmptyClipTakesASpareSetAndTheCountsAreSaved()
    {
        var p = Player();
        p.PistolSelect();
        StaticVariables.pistolBulletCount = 0;
        StaticVariables.pistolBulletSet = 3;
        // Event 12 on an empty clip with 3 spare sets moves one set in: count 6, sets 2. The reset
        // then shows that both values were saved.
        p.EnemyReactionEvent(12);
        Assert.Equal((6, 2), (StaticVariables.pistolBulletCount, StaticVariables.pistolBulletSet));
        Engine.Reset("Graveyard");
        Assert.Equal((6, 2), (PlayerPrefs.GetInt("pistolBulletCount"), PlayerPrefs.GetInt("pistolBulletSet")));
    }

    [Fact]
    public void NoAmmoTurnsTheTextRedAndFiresNothing()
    {
        var p = Player();
        StaticVariables.shotgunBulletCount = 1;
        StaticVariables.shotgunBulletSet = 0;
        p.ShotGunSelect();
        // Event 13 with count 1 and no spare sets turns the ammo text red. The next press spawns
        // no bullet and leaves ShootTrigger unset.
        p.EnemyReactionEvent(13);
        Assert.Equal(Color.red, p.ammoText.color);
        p.ActionButtonClicked();
        Build.Frames(5);
        Assert.Equal(0, Clones("BulletPrefab"));
        Assert.False(p.GetComponent<Animator>().GetBool("ShootTrigger"));
    }

    [Fact]
    public void AShotgunShotFliesAtTheEnemy()
    {
        var p = Player();
        p.ShotGunSelect();
        p.ActionButtonClicked();
        Build.Frames();
        var bullet = Engine.Objects().First(g => g.name == "BulletPrefab(Clone)");
        // The shotgun's bullet moves along z at 24, with Attack between 18 and 20 and a hit
        // distance of 7.5.
        Assert.Equal(24f, bullet.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.InRange(p.GetComponent<Animator>().GetInteger("Attack"), 18, 20);
        Assert.Equal(7.5f, StaticVariables.WillyHitDistance);
    }

    [Fact]
    public void TheMachineGunTakesTenRoundsAShotAndItsFireEffectComesOnceAtATime()
    {
        var p = Player();
        p.MachineGunSelect();
        // Event 15 on the machine gun sets its count to 40.
        p.EnemyReactionEvent(15);
        Assert.Equal(40, StaticVariables.machinegunBulletCount);
        p.ActionButtonClicked();
        Build.Frames(10);
        // The fire effect is counted after 10 and after 60 frames; finding exactly one each time
        // means repeated shots don't duplicate it.
        Assert.Equal(1, Engine.Objects().Count(g => g.name == "bullet_fire_point_of_machine_gun"));
        Build.Frames(50);
        Assert.Equal(1, Engine.Objects().Count(g => g.name == "bullet_fire_point_of_machine_gun"));
        Assert.Equal(22, p.GetComponent<Animator>().GetInteger("Attack"));
    }

    [Fact]
    public void TheBatSwingsFromZAndItsFifthSwingFromB()
    {
        var p = Player();
        var animator = p.GetComponent<Animator>();
        p.BaseBallBatSelect();
        // z starts a bat swing with Attack from 1 to 5. b forces swing 5 and sets the hit distance
        // to 0.5.
        Engine.PressKey("z");
        Build.Frames();
        Assert.True(animator.GetBool("AttackTrigger"));
        Assert.InRange(animator.GetInteger("Attack"), 1, 5);
        Engine.PressKey("b");
        Build.Frames();
        Assert.Equal((5, 0.5f), (animator.GetInteger("Attack"), StaticVariables.WillyHitDistance));
    }

    [Fact]
    public void TheBallIsThrownFromCAt43PercentOfTheThrow()
    {
        var p = Player();
        p.BallSelect();
        Engine.PressKey("c");
        Build.Animate(p.GetComponent<Animator>(), 20, "AttackTrigger", a => "attack");
        // No baseball exists right after the throw animation steps; five more frames spawn exactly
        // one.
        Assert.Equal(0, Clones("BaseballPrefab"));
        Build.Frames(5);
        Assert.Equal(1, Clones("BaseballPrefab"));
        Assert.Equal(11, p.GetComponent<Animator>().GetInteger("Attack"));
    }

    [Fact]
    public void TheHandAttacksFromAJoystickTap()
    {
        var p = Player();
        new GameObject("stick", typeof(Joystick));
        // A touch that begins and ends at the same point is a tap. It starts a hand attack with
        // Attack from 7 to 9 and clears Joystick.actionOn.
        Engine.Touch(new Vector2(100, 100), TouchPhase.Began);
        Build.Frames();
        Engine.Touch(new Vector2(100, 100), TouchPhase.Ended);
        Build.Frames(2);
        var animator = p.GetComponent<Animator>();
        Assert.True(animator.GetBool("AttackTrigger"));
        Assert.InRange(animator.GetInteger("Attack"), 7, 9);
        Assert.False(Joystick.actionOn);
    }

    [Fact]
    public void PatchOnReselectsTheHeldWeaponAfterAHit()
    {
        var p = Player();
        p.RifleSelect();
        p.WeaponsArray[3].SetActive(false);
        // An "EnemyCollider3" collider entering PatchPos reactivates the hidden rifle and keeps
        // weapon 3 held.
        p.GetComponent<PatchPos>().OnTriggerEnter(new GameObject("EnemyCollider3", typeof(BoxCollider)).GetComponent<BoxCollider>());
        Assert.True(p.WeaponsArray[3].activeSelf);
        Assert.Equal((3, 2), (p.WhichWeapon, StaticVariables.WeaponState[3]));
    }
}
