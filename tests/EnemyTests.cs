/*
 * Checks the enemy AIs against the shared StaticVariables focus and lock, with each enemy placed
 * as a prefab copy in front of or behind the player at the origin. Level builds a level's
 * controller and player, restores the player's control, creates the named attack points the AIs
 * look up, and fixes the hand's reach at 0.55. Spawn copies a prefab from Build.Enemy at (0, 0, z)
 * and sends "IntroOver" so the AI starts. The tests then run frames and read where enemies stop,
 * which one holds StaticVariables.EnemyObject, the Animator's flags, and the counts and drops
 * after a death.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static PlayerDetection Level(string scene)
    {
        var player = Build.Controller(scene).WillyPlayer.GetComponent<PlayerDetection>();
        // In Hell the opening camera gives the controls back when it ends.
        player.enabled = true;
        foreach (var point in new[] { "spider_venom_point", "alien_weapon_point", "Cube1_effect_right_hand", "Cube2_effect_left_hand" })
            new GameObject(point);
        // The hand's reach, which its attack sets.
        StaticVariables.WillyHitDistance = 0.55f;
        return player;
    }

    static GameObject Spawn(string name, Type kind, float z)
    {
        var enemy = Build.Spawn<Transform>(Build.Enemy(name, kind), 0, z).gameObject;
        enemy.SendMessage("IntroOver");
        return enemy;
    }

    [Theory]
    [InlineData("Home", "Goblin", typeof(GoblinAI), "")]
    [InlineData("SchoolLevel", "GiantSpider", typeof(SpiderAI), "spider_venom_point")]
    [InlineData("SchoolLevel", "Warewolf", typeof(WareWolfAI), "")]
    [InlineData("Graveyard", "Alien", typeof(AlienAI), "alien_weapon_point")]
    [InlineData("Graveyard", "GrimReaper", typeof(GrimReaperAI), "Cube1_effect_right_hand Cube2_effect_left_hand")]
    [InlineData("Hell", "Satan", typeof(satanAI), "")]
    public void EachEnemyChasesTakesFocusAttacksUnderTheLockAndDiesIntoADrop(string scene, string name, Type kind, string attackPoints)
    {
        var player = Level(scene);
        var enemy = Spawn(name, kind, 2);
        // Instantiate names the copy "Satan(Clone)"; only for Satan does the test restore the bare
        // name.
        if (name == "Satan") enemy.name = name;
        var animator = enemy.GetComponent<Animator>();
        var target = enemy.GetComponent<PublicEnemyAI>();
        Build.Frames(30);
        // The live enemy count, taken after the spawn, so the death must lower it by exactly one.
        int count = StaticVariables.EnemyNo_Instatntiate;
        // The agent's stoppingDistance of 0.4 stops the enemy about 0.4 from the player at the
        // origin, within the 0.55 reach, so it can be hit.
        Assert.InRange(enemy.transform.position.z, 0.35f, 0.45f);
        Assert.True(target.WillyCAnHitEnemy);
        Assert.Same(enemy.transform, StaticVariables.EnemyObject);
        Assert.True(animator.GetBool("attack_trigger") && StaticVariables.LockAttackingEnemy);
        // Exactly one listed point may still be found: for single-point enemies that point must
        // exist, and for the reaper only one of its two hand points.
        if (attackPoints != "")
            Assert.Single(attackPoints.Split(' '), point => GameObject.Find(point) != null);

        player.EnemyReactionEvent(7);
        Assert.True(animator.GetBool("reaction_trigger") || animator.GetBool("block_trigger"));
        // With lifeBarRatio set to 0.1 by Build.Enemy, one hit leaves 9 health and a bar scaled to
        // 9 × 0.1 = 0.9.
        enemy.SendMessage("EnemyReactionStartEvent");
        dynamic ai = enemy.GetComponent(kind);
        Assert.Equal(9, (int)ai.ThisEnemyHealth);
        Assert.Equal(0.9f, ai.lifeBar.localScale.x, 3);
        // Damage of 10 exceeds the 9 health left, so the next hit must set the die trigger.
        player.WeaponDamage = 10;
        enemy.SendMessage("EnemyReactionStartEvent");
        Assert.True(animator.GetBool("die_trigger"));

        StaticVariables.SpawnerActive = true;
        // A seed whose first roll, 4, drops a diamond.
        UnityEngine.Random.InitState(5);
        enemy.SendMessage("dieEvent");
        Assert.Equal(count - 1, StaticVariables.EnemyNo_Instatntiate);
        Assert.False(StaticVariables.LockAttackingEnemy || StaticVariables.GameController.activeSelf);
        Assert.Contains(Engine.Objects(), g => g.name == "Diamond(Clone)");
        // Fifty frames, one second, after dieEvent the enemy object must have been destroyed.
        Build.Frames(50);
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData(typeof(GoblinAI), typeof(SpiderAI), false)]
    [InlineData(typeof(SpiderAI), typeof(GoblinAI), false)]
    [InlineData(typeof(GoblinAI), typeof(GrimReaperAI), false)]
    [InlineData(typeof(GoblinAI), typeof(SpiderAI), true)]
    [InlineData(typeof(GoblinAI), typeof(AlienAI), true)]
    public void AnEnemyBehindThePlayerLeavesTheFocusWithTheOneInFront(Type front, Type behind, bool standsOutOfReach)
    {
        Level("SchoolLevel");
        // Same prefab name for both; only the AI type differs. The player faces +z, so z 2 is in
        // front and z -2 behind.
        var focused = Spawn("Enemy", front, 2);
        var rival = Spawn("Enemy", behind, -2);
        // With speed 0 the rival stays 2 units away, beyond the 0.55 reach; otherwise it walks up
        // behind the player.
        if (standsOutOfReach) rival.GetComponent<NavMeshAgent>().speed = 0;
        for (int i = 0; i < 40; i++)
        {
            Build.Frames();
            // After the first 21 frames, every later frame must keep the front enemy as both the
            // target and the focus.
            if (i > 20) Assert.Equal((focused.transform, focused.transform), (StaticVariables.EnemyObject, StaticVariables.EnemyAtFocus));
        }
    }

    [Fact]
    public void OfTwoSpidersInReachOnlyTheOneNearerThePlayersFacingIsFocused()
    {
        var player = Level("SchoolLevel");
        // A reach of 3 puts both spiders, 2 units away, in reach, so only the angle decides.
        StaticVariables.WillyHitDistance = 3;
        GameObject Spider(float degrees)
        {
            var spider = Spawn("GiantSpider", typeof(SpiderAI), 0);
            // Each spider hides a venom point of its own.
            Build.Obj("spider_venom_point", spider.transform);
            spider.transform.position = Quaternion.Euler(0, degrees, 0) * new Vector3(0, 0, 2);
            spider.GetComponent<NavMeshAgent>().speed = 0;
            return spider;
        }
        // Facing 0°, one spider is 8° off and the other 22°; after turning to -15° they are 23°
        // and 7° off, so the focus must switch.
        var near = Spider(8).GetComponent<PublicEnemyAI>();
        var wide = Spider(-22).GetComponent<PublicEnemyAI>();
        Build.Frames(5);
        Assert.Equal((near.transform, true, false), (StaticVariables.EnemyObject, near.WillyCAnHitEnemy, wide.WillyCAnHitEnemy));
        player.transform.eulerAngles = new Vector3(0, -15, 0);
        Build.Frames(5);
        Assert.Equal((wide.transform, false, true), (StaticVariables.EnemyObject, near.WillyCAnHitEnemy, wide.WillyCAnHitEnemy));
    }

    [Theory]
    [InlineData("Graveyard", "Alien", typeof(AlienAI))]
    [InlineData("SchoolLevel", "GiantSpider", typeof(SpiderAI))]
    public void ASecondEnemyAfterTheOnlyAttackPointIsHiddenStillChasesAndAttacks(string scene, string name, Type kind)
    {
        Level(scene);
        // The first enemy gets one frame alone behind the player before the second appears in
        // front.
        Spawn(name, kind, -4);
        Build.Frames();
        var second = Spawn(name, kind, 2);
        Build.Frames(30);
        Assert.InRange(second.transform.position.z, 0.35f, 0.45f);
        Assert.True(second.GetComponent<Animator>().GetBool("attack_trigger"));
    }

    [Fact]
    public void AReaperBesideAGoblinTakesTheNextIndex()
    {
        Level("Graveyard");
        var goblin = Spawn("Goblin", typeof(GoblinAI), 2).GetComponent<GoblinAI>();
        var reaper = Spawn("GrimReaper", typeof(GrimReaperAI), 4).GetComponent<GrimReaperAI>();
        Build.Frames();
        // Indices count up from 1 across AI types, and the live count is 2.
        Assert.Equal((1, 2, 2), (goblin.localIndex, reaper.localIndex, StaticVariables.EnemyNo_Instatntiate));
    }

    [Theory]
    [InlineData(typeof(GoblinAI))]
    [InlineData(typeof(AlienAI))]
    [InlineData(typeof(GrimReaperAI))]
    [InlineData(typeof(SpiderAI))]
    public void AFocusHeldByAnObjectWithoutPublicEnemyAIIsTakenOver(Type kind)
    {
        Level("Graveyard");
        var enemy = Spawn("Enemy", kind, 2);
        Build.Frames();
        // Replaces the focus with a bare object that has no PublicEnemyAI; within 30 frames the
        // enemy must take it back.
        StaticVariables.EnemyObject = new GameObject("door").transform;
        Build.Frames(30);
        Assert.Same(enemy.transform, StaticVariables.EnemyObject);
        Assert.True(enemy.GetComponent<PublicEnemyAI>().WillyCAnHitEnemy);
    }

    [Fact]
    public void ADropWithNoEnemyToPlaceItOnLeavesTheControllerAsleep()
    {
        Build.Controller("Home");
        StaticVariables.SpawnerActive = true;
        // Twenty wakes give the drop many random rolls; each wake must end with the controller
        // asleep again and, with no enemy on the level, no diamond placed.
        for (int i = 0; i < 20; i++)
        {
            StaticVariables.GameController.SetActive(true);
            Assert.False(StaticVariables.GameController.activeSelf);
        }
        Assert.DoesNotContain(Engine.Objects(), g => g.name == "Diamond(Clone)");
    }

    [Fact]
    public void NewEnemyAiChasesTargetsAttacksAndDiesAfterTenReactions()
    {
        var player = Level("Home");
        var prefab = Build.Enemy("Goblin", typeof(newEnemyAi));
        // Set on the prefab, so the copy carries the player reference; this AI gets no
        // "IntroOver".
        prefab.GetComponent<newEnemyAi>().playerObject = player.gameObject;
        var enemy = Build.Spawn<newEnemyAi>(prefab, 0, 2);
        var animator = enemy.GetComponent<Animator>();
        Build.Frames(30);
        Assert.Same(enemy.transform, StaticVariables.EnemyObject);
        Assert.True(animator.GetBool("attack_trigger"));
        for (int i = 0; i < 10; i++) enemy.EnemyReactionStartEvent();
        Build.Frames();
        // This AI uses the bool "die", not the "die_trigger" the other AIs set.
        Assert.True(animator.GetBool("die"));
    }
}
