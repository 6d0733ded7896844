/*
 * Tests the scene controllers and the level set pieces: wave spawners, pickups, doors, cutscene
 * cameras, bats, pots, the UFO, graveyard enemies and Satan's blink. The main theory drives a
 * sleeping GameController one step at a time. Before each step, Step switches off everything that
 * can be on, then lists by name which objects the activation turned on. Other tests build only the
 * parts they need, set the public fields, and advance frames until an outcome is fixed: an object
 * destroyed, a flag set, a scene loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Names of every object active in the hierarchy, duplicates kept, so two clones with the same
    /// name count twice.
    /// </summary>
    static List<string> Active() => Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.name).ToList();

    // Enables the sleeping controller once and names what that step turned on or placed.
    static string Step(GameController controller)
    {
        // The controller's own GameObject fields are switched off before the step, so anything the
        // step turns on again shows up in the difference even if it was on before.
        foreach (var f in typeof(GameController).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            if (((GameObject)f.GetValue(controller)).activeInHierarchy) ((GameObject)f.GetValue(controller)).SetActive(false);
        // The weapons and the first analytic child are cleared for the same reason, so "analytic"
        // appears in a step's list only when that step enables it.
        foreach (var w in controller.weaponsArray) w.SetActive(false);
        GameObject.Find("AnalyticParent").transform.GetChild(0).gameObject.SetActive(false);
        var before = Active();
        StaticVariables.GameController.SetActive(true);
        var after = Active();
        // List.Remove drops one occurrence per name, so an object that was already on cancels only
        // its own entry. A step can therefore report a name such as EnemyCollider0(Clone) even
        // when another object of that name is already live.
        foreach (var name in before) after.Remove(name);
        // Ordinal sorting makes the joined string independent of scene order, so the expected
        // strings in the data are written alphabetically.
        return string.Join(",", after.OrderBy(n => n, StringComparer.Ordinal));
    }

    [Theory]
    [InlineData("Home", "Home", "EnemyCollider0(Clone),analytic", "DoorOpenKey", "EnemyCollider1(Clone),analytic", "EnemyCollider2(Clone)",
        "DoorOpenKey,EnemyCollider3(Clone)", "EnemyCollider4(Clone)", "EnemyCollider5(Clone)", "DoorOpenKey,EnemyCollider6(Clone),EnemyCollider7(Clone)",
        "Boss(Clone),explosion(Clone),secCamera", "Teleport,analytic,secCamera")]
    [InlineData("SchoolLevel", "LoadingGraveyard", "EnemyCollider0(Clone),weapon pickup0", "DoorOpenKey,EnemyCollider1(Clone),analytic",
        "DoorOpenKey,EnemyCollider2(Clone)", "EnemyCollider3(Clone)", "DoorOpenKey,analytic", "DoorOpenKey,EnemyCollider4(Clone),weapon pickup1",
        "EnemyCollider5(Clone)", "DoorOpenKey,EnemyCollider6(Clone)", "DoorOpenKey,EnemyCollider7(Clone),analytic,weapon pickup2",
        "DoorOpenKey,EnemyCollider8(Clone)", "DoorOpenKey,EnemyCollider9(Clone)", "DoorOpenKey,EnemyCollider10(Clone),analytic",
        "DoorOpenKey,EnemyCollider11(Clone),weapon pickup3", "DoorOpenKey,EnemyCollider12(Clone)", "DoorOpenKey,EnemyCollider13(Clone)",
        "Boss(Clone),secCamera", "UFO,analytic,roof_effect,secCamera")]
    [InlineData("Graveyard", "LoadingSecondCutScene", "EnemyCollider0(Clone),analytic", "EnemyCollider0(Clone)", "EnemyCollider0(Clone)",
        "EnemyCollider1(Clone)", "UFO", "EnemyCollider0(Clone),analytic", "dummy(Clone),lightening_effect,secCamera", "analytic")]
    [InlineData("Hell", "LastScene", "satan", "analytic,secCamera")]
    public void EachSceneControllerRunsItsStepsInOrder(string scene, string next, params string[] steps)
    {
        // Each data row lists the expected names per step in order. Step i must produce exactly
        // steps[i], and the row's length is the number of steps the scene has.
        var controller = Build.Controller(scene);
        // The last enemy stands at (3, 0, 4). Home's key check below expects the DoorOpenKey at
        // (3, 0.25, 4), 0.25 above where this enemy stood.
        StaticVariables.EnemyObject = Build.Obj("last enemy", null, 3, 0, 4).transform;
        // Hell starts counting one enemy before Satan; it has fallen.
        StaticVariables.EnemyNo_Instatntiate = 0;
        for (int i = 0; i < steps.Length; i++)
        {
            // Carrying the index in the tuple makes a failure report which step went wrong.
            Assert.Equal((i, steps[i]), (i, Step(controller)));
            // The controller must switch itself off after every step, so the next activation runs
            // the next step.
            Assert.False(controller.gameObject.activeSelf);
        }
        // Gamelevel counts the steps run, so it must equal the number of expected strings.
        Assert.Equal(steps.Length, controller.Gamelevel);
        if (scene == "Home")
            Assert.Equal(new Vector3(3, 0.25f, 4), controller.DoorOpenKey.transform.position);
        // After the final step, 600 frames are enough for the controller to load the next scene
        // and leave time at normal speed.
        Build.Frames(600);
        Assert.Equal(next, SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    static GameObject Door()
    {
        // DoorClose is added while the door is inactive and then disabled, so it only acts when a
        // test enables it. The 90° yaw is set after activation and gives the open position that
        // later checks compare against. The door is also stored as CurrentDoor for the code that
        // closes it.
        var door = Build.Inactive("door");
        door.AddComponent<DoorClose>().enabled = false;
        door.SetActive(true);
        door.transform.eulerAngles = new Vector3(0, 90, 0);
        return StaticVariables.CurrentDoor = door;
    }

    [Fact]
    public void ASchoolWaveSpawnsInBurstsAndItsEndClosesTheDoor()
    {
        var spawner = Build.Controller("SchoolLevel").WillyPlayer.GetComponent<SpawnerAI>();
        var door = Door();
        // A 20 × 20 floor tagged Spawnable, with its top at y 0, gives the spawner ground to place
        // enemies on.
        var floor = new GameObject("floor", typeof(BoxCollider)) { tag = "Spawnable" };
        floor.GetComponent<BoxCollider>().size = new Vector3(20, 0.2f, 20);
        floor.transform.position = new Vector3(0, -0.1f, 0);
        var goblin = Build.Enemy("Goblin", typeof(GoblinAI));
        // Seven goblins at toughness 2 are expected to arrive in bursts of 3, 3 and 1, which adds
        // up to all seven.
        spawner.EnemyArray = Enumerable.Repeat(goblin, 7).ToArray();
        spawner.enemy_spawner_obj = Engine.Prefab("spawn effect");
        spawner.SpawnerTough = 2;
        spawner.enabled = true;
        var bursts = new List<int>();
        // Every 5 frames the loop counts goblins whose collider is still on, records a non-empty
        // count as one burst, and kills them all through dieEvent so the next burst can come. It
        // stops as soon as the spawner disables itself, or after 20 rounds.
        for (int i = 0; i < 20 && spawner.enabled; i++)
        {
            Build.Frames(5);
            var alive = Engine.Objects().Where(g => g.name == "Goblin(Clone)" && g.GetComponent<Collider>().enabled).ToList();
            if (alive.Count > 0) bursts.Add(alive.Count);
            foreach (var g in alive) g.SendMessage("dieEvent");
        }
        Assert.Equal(new[] { 3, 3, 1 }, bursts);
        // The wave's end must turn off both the component and the global flag, remove the floor,
        // and swing the door from 90° back to 0.
        Assert.False(spawner.enabled || StaticVariables.SpawnerActive);
        Assert.True(floor == null);
        Assert.Equal(Vector3.zero, door.transform.eulerAngles);
    }

    [Theory]
    [InlineData("Pistol", 1, 6, 10)]
    [InlineData("ShotGun", 2, 10, 10)]
    [InlineData("Rifle", 3, 10, 10)]
    [InlineData("MachineGun", 4, 50, 10)]
    public void EachPickupUnlocksItsGunAndRaisesItsAmmoToTheFloors(string pickup, int weapon, int clip, int sets)
    {
        Build.Fresh("SchoolLevel");
        var spawner = Build.Player().GetComponent<SpawnerAI>();
        spawner.EnemyArray = new GameObject[0];
        Door();
        // Clips start at 2 and spare sets at 1, so every expected value in the data is a raise
        // from a known low floor.
        StaticVariables.pistolBulletCount = StaticVariables.shotgunBulletCount = StaticVariables.rifleBulletCount = StaticVariables.machinegunBulletCount = 2;
        StaticVariables.pistolBulletSet = StaticVariables.shotgunBulletSet = StaticVariables.rifleBulletSet = StaticVariables.machinegunBulletSet = 1;
        var area = Build.Inactive(pickup);
        area.AddComponent<BoxCollider>().isTrigger = true;
        area.AddComponent<SpawnAreaController>();
        area.SetActive(true);
        Build.Frames(2);
        // Slot 0 is padding, so the weapon number from the data indexes both arrays directly.
        int[] clips = { 0, StaticVariables.pistolBulletCount, StaticVariables.shotgunBulletCount, StaticVariables.rifleBulletCount, StaticVariables.machinegunBulletCount };
        int[] spare = { 0, StaticVariables.pistolBulletSet, StaticVariables.shotgunBulletSet, StaticVariables.rifleBulletSet, StaticVariables.machinegunBulletSet };
        // The pickup unlocks its weapon (state 1) and raises its clip and sets, for example the
        // pistol from 2 and 1 to 6 and 10.
        Assert.Equal((1, clip, sets), (StaticVariables.WeaponState[weapon], clips[weapon], spare[weapon]));
        Assert.True(spawner.enabled && area == null);
        // Only the pistol pickup leaves the door at its open 90°; the other three are expected to
        // close it to 0, compared to 3 decimal places.
        Assert.Equal(weapon == 1 ? 90f : 0f, StaticVariables.CurrentDoor.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void DoorsToggleBackAndForthOnEachEnable()
    {
        Build.Fresh();
        var door = Door();
        var slider = Build.Inactive("slider").AddComponent<DoorCloseSecondLevel>();
        slider.enabled = false;
        slider.gameObject.SetActive(true);
        slider.transform.position = new Vector3(4, 0, 0);
        var closer = door.GetComponent<DoorClose>();
        // The first pair of enables closes both: the door turns to 0 and the slider moves from x 4
        // to x 0.
        closer.enabled = true;
        slider.enabled = true;
        Assert.Equal((0f, 0f), (door.transform.eulerAngles.y, slider.transform.position.x));
        // Enabling again restores the open state, 90° and x 4, so each enable flips the state.
        closer.enabled = true;
        slider.enabled = true;
        Assert.Equal((90f, 4f), (door.transform.eulerAngles.y, slider.transform.position.x));
    }

    static CameraEffects CutsceneCamera(int beat)
    {
        Build.Fresh();
        var player = Build.Player();
        var cam = Build.Inactive("secCamera").AddComponent<CameraEffects>();
        cam.gameObject.AddComponent<Camera>();
        cam.player = player.gameObject;
        // All six door targets stand at (3, 3, 4) and carry an Animator for the OpenDoor flag.
        // View i sits at x = i.
        cam.target = Enumerable.Range(0, 6).Select(i => Build.Obj("door" + i, null, 3, 3, 4).AddComponent<Animator>().transform).ToArray();
        cam.viewPos = Enumerable.Range(0, 6).Select(i => Build.Obj("view" + i, null, i, 2, -3).transform).ToArray();
        cam.RoomInstantiateBoxes = new[] { Engine.Prefab("room box") };
        // The beat number chooses which target and which view the camera uses, for example beat 2
        // opens target[2].
        cam.GamePlay_No = beat;
        Build.Fill(cam);
        // Player control is switched off so that only the camera's hand-back can switch it on
        // again.
        player.enabled = player.GetComponent<PlayerMovement>().enabled = false;
        cam.gameObject.SetActive(true);
        return cam;
    }

    [Fact]
    public void ADoorBeatOpensTheDoorAddsARoomAndHandsBackTheMainCamera()
    {
        var cam = CutsceneCamera(2);
        // Activating the cutscene camera already turned the main camera off; the reference is kept
        // to see it return.
        var main = cam.mainCam;
        Assert.False(main.activeSelf);
        Build.Frames(100);
        Assert.True(cam.target[2].GetComponent<Animator>().GetBool("OpenDoor"));
        Assert.Same(cam.target[2].gameObject, StaticVariables.CurrentDoor);
        Build.Frames(20);
        Assert.True(main.activeSelf && !cam.gameObject.activeSelf && cam.player.GetComponent<PlayerMovement>().enabled);
        // Finishing beat 2 advances the counter to 3 and spawns exactly one room box.
        Assert.Equal(3, cam.GamePlay_No);
        Assert.Single(Engine.Objects(), g => g.name == "room box(Clone)");
    }

    [Fact]
    public void TheZoomBeatZoomsInThenOutInSlowMotionBeforeTheBatAttack()
    {
        var cam = CutsceneCamera(1);
        var lens = cam.GetComponent<Camera>();
        int slowFrames = 0;
        for (int i = 0; i < 400 && cam.gameObject.activeSelf; i++)
        {
            Build.Frames();
            // Only frames inside the zoom-out phase while the camera is still live are counted,
            // and each of them must run at half speed.
            if (cam.exitCameraZoom && cam.gameObject.activeSelf)
            {
                Assert.Equal(0.5f, Time.timeScale);
                slowFrames++;
            }
        }
        Assert.InRange(slowFrames, 40, 60);
        // When the beat ends, the field of view is back at 60, time is normal and the counter has
        // moved to beat 2.
        Assert.Equal((60f, 1f, 2), (lens.fieldOfView, Time.timeScale, cam.GamePlay_No));
        Assert.True(cam.player.GetComponent<Animator>().GetBool("GroupBatAttack"));
        Assert.True(GameObject.FindWithTag("MainCamera") != null);
    }

    [Fact]
    public void TheZoomBeatTurnsThePlayerUprightToItsTargetAndTheNextWalkStaysOnTheFloor()
    {
        var cam = CutsceneCamera(1);
        var player = cam.player.transform;
        // 36.87 is atan(3/4) in degrees, the heading toward x 3, z 4 from the origin. Pitch and
        // roll stay zero even though the target is 3 units up.
        Assert.Equal((0f, 36.87f, 0f), (player.eulerAngles.x, MathF.Round(player.eulerAngles.y, 2), player.eulerAngles.z));
        for (int i = 0; i < 400 && cam.gameObject.activeSelf; i++) Build.Frames();
        Joystick.position = new Vector2(0, 1);
        Build.Frames(50);
        // Walking straight ahead along that heading covers 2 units: 2 × (0.6, 0.8) gives x 1.2 and
        // z 1.6, with y still on the floor.
        Assert.Equal((0f, 1.2f, 1.6f), (player.position.y, MathF.Round(player.position.x, 1), MathF.Round(player.position.z, 1)));
    }

    [Fact]
    public void TheBatTriggerLetsTheSwarmFlyItsWaypointsAndTheControlsComeBack()
    {
        Build.Fresh();
        var player = Build.Player();
        player.GetComponent<SpawnerAI>().EnemyArray = new GameObject[0];
        Door();
        // The trigger sits at the origin with the player, so it fires on the first physics frames.
        var trigger = new GameObject("bats", typeof(BoxCollider), typeof(BatEnemyInstantiator)) { tag = "SpawnerEnemyBatCollider" };
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        var waypoints = new[] { Build.Obj("w0", null, 0, 2, 5).transform, Build.Obj("w1", null, 2, 2, 5).transform };
        var bats = Enumerable.Range(0, 2).Select(i =>
        {
            var bat = Build.Inactive("bat" + i);
            bat.transform.position = new Vector3(i, 1, 8);
            bat.AddComponent<Animator>();
            bat.AddComponent<BatTimeToFly>();
            var flight = bat.AddComponent<WayPointAI>();
            flight.waypoints = waypoints;
            flight.enabled = false;
            bat.SetActive(true);
            return bat;
        }).ToList();
        player.GetComponent<mouseRotation>().enabled = player.GetComponent<PlayerMovement>().enabled = false;
        var closer = new GameObject("closer", typeof(SelfDestroy)).GetComponent<SelfDestroy>();
        closer.Player = player.gameObject;
        Build.Frames(10);
        // Entering the trigger sets the bat flag, destroys the trigger and starts the spawner.
        Assert.True(StaticVariables.BatActionCollider && trigger == null && player.GetComponent<SpawnerAI>().enabled);
        Assert.All(bats, b => Assert.True(b.GetComponent<Animator>().GetBool("ToFly")));
        // Flight starts only on this message, because each WayPointAI was added disabled.
        foreach (var bat in bats) bat.SendMessage("EnablebatAI");
        Build.Frames(100);
        // Once past the second waypoint, every bat has removed itself. ActivateWilly reaching 2
        // records both bats done, yet movement stays off.
        Assert.All(bats, b => Assert.True(b == null));
        Assert.Equal(2, StaticVariables.ActivateWilly);
        Assert.False(player.GetComponent<PlayerMovement>().enabled);
        Build.Frames(100);
        // Control comes back only after the second wait, and the closer removes itself at the same
        // time.
        Assert.True(player.GetComponent<PlayerMovement>().enabled && player.GetComponent<mouseRotation>().enabled && closer == null);
    }

    static GameObject Pot(float z)
    {
        var pot = Build.Inactive("Pot_prefab_to_break");
        pot.transform.position = new Vector3(0, 0, z);
        var box = pot.AddComponent<BoxCollider>();
        // The box is 0.2 wide and deep and spans y 0 to 0.4 because of its 0.2 centre, so a low
        // ball or swing at that z can hit it.
        box.size = new Vector3(0.2f, 0.4f, 0.2f);
        box.center = new Vector3(0, 0.2f, 0);
        var breaks = pot.AddComponent<collider_detector>();
        breaks.break_pot = Engine.Prefab("broken pot");
        breaks.diamond = Build.Diamond();
        // The flag together with the diamond prefab makes breaking the pot drop a diamond.
        breaks.diamondFlag = true;
        pot.SetActive(true);
        return pot;
    }

    [Fact]
    public void AThrownBallBreaksAPotIntoADiamond()
    {
        Build.Fresh();
        var p = Build.Player();
        p.BaseballPrefab = Engine.Prefab("baseball", typeof(Rigidbody), typeof(BoxCollider)).transform;
        p.BaseballPrefab.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
        p.BaseBallPos.transform.position = new Vector3(0, 0.2f, 0.2f);
        // The pot stands 3 units ahead of the ball's start at z 0.2, so only a thrown ball can
        // reach it.
        var pot = Pot(3);
        p.BallSelect();
        p.ActionButtonClicked();
        Build.Animate(p.GetComponent<Animator>(), 60, "AttackTrigger", a => "attack");
        Assert.True(pot == null);
        // The global break counter goes from zero to one.
        Assert.Equal(1, StaticVariables.number_of_pots_broken);
        Assert.Contains(Engine.Objects(), g => g.name == "Diamond(Clone)");
    }

    [Fact]
    public void WalkingIntoAPotsDiamondPicksItUpAsOneSavedGem()
    {
        Build.Fresh();
        PlayerPrefs.SetInt("DiamonNo", 3);
        var p = Build.Player();
        // The pot is broken directly, so the diamond lies on the player's forward path at z 1.
        Pot(1).GetComponent<collider_detector>().breakIt();
        Joystick.position = new Vector2(0, 1);
        Build.Frames(30);
        // Starting from 3 saved gems, the one pickup shows "x 4" in both texts.
        Assert.Equal(("x 4", "x 4"), (p.DiamondText.text, p.diamondStoreCount.text));
        Assert.DoesNotContain(Engine.Objects(), g => g.name == "Diamond(Clone)");
        // Resetting to Home and reading 4 afterwards shows the gem was saved and did not just live
        // in memory.
        Engine.Reset("Home");
        Assert.Equal(4, PlayerPrefs.GetInt("DiamonNo"));
    }

    [Fact]
    public void TheBatBreaksAPotOnlyRightInFront()
    {
        Build.Fresh();
        var p = Build.Player();
        p.BaseBallBatSelect();
        var pot = Pot(0.6f);
        p.ActionButtonClicked();
        Build.Frames(2);
        // At z 0.6 the swing misses: the pot survives and the action flag is clear again two
        // frames later.
        Assert.True(pot != null && !StaticVariables.actionEnter);
        // At z 0.25 the same swing breaks the pot within a single frame.
        pot.transform.position = new Vector3(0, 0, 0.25f);
        p.ActionButtonClicked();
        Build.Frames();
        Assert.True(pot == null);
    }

    [Fact]
    public void TheSecondLevelCameraOpensItsDoorThenShrinksTheSection()
    {
        Build.Fresh("SchoolLevel");
        var player = Build.Player();
        // A Rainbow object is created active before the camera starts, for the camera to find.
        new GameObject("Rainbow").SetActive(true);
        var cam = Build.Inactive("secCamera").AddComponent<CameraEffectsSecondLevel>();
        cam.gameObject.AddComponent<Camera>();
        cam.player = player.gameObject;
        cam.target = new[] { new GameObject("door", typeof(Animator)).transform, Build.Obj("Section").transform, player.transform };
        // The section starts 10 deep along z so its shrink to 3 can be measured.
        cam.target[1].localScale = new Vector3(1, 1, 10);
        cam.viewPos = new[] { Build.Obj("view0").transform, Build.Obj("view1").transform, Build.Obj("view2").transform };
        cam.hell_line = Build.Obj("hell line");
        cam.hell_Platform = Build.Obj("hell platform");
        cam.gameObject.SetActive(true);
        Build.Frames(120);
        Assert.Same(cam.target[0].gameObject, StaticVariables.CurrentDoor);
        // The first activation records the door, turns the door's animator off and ends with the
        // camera switching itself off.
        Assert.False(cam.target[0].GetComponent<Animator>().enabled || cam.gameObject.activeSelf);
        cam.gameObject.SetActive(true);
        Build.Frames(10);
        // The second activation places the door-open effect at z 1.6 and scales the section's
        // depth down from 10 to 3.
        Assert.Equal(new Vector3(0, 0, 1.6f), cam.doorOpenEffect.transform.position);
        Assert.Equal(3f, cam.target[1].localScale.z);
        Build.Frames(250);
        Assert.Equal(2, cam.GamePlay_No);
        Assert.True(cam.mainCam.activeSelf);
        // The orbit around the player ends once, ten seconds in.
        cam.gameObject.SetActive(true);
        Build.Frames(490);
        // The camera is still live 490 frames into the orbit and is off by 550, having advanced to
        // beat 3.
        Assert.True(cam.gameObject.activeSelf);
        Build.Frames(60);
        Assert.Equal((3, false), (cam.GamePlay_No, cam.gameObject.activeSelf));
    }

    [Fact]
    public void TheUfoComesDownAndItsGrowingBeamStartsTheSpawner()
    {
        Build.Fresh("Graveyard");
        var player = Build.Player();
        player.GetComponent<SpawnerAI>().EnemyArray = new GameObject[0];
        var ufo = new GameObject("UFO_school", typeof(ufo_school_intro)).GetComponent<ufo_school_intro>();
        ufo.transform.position = new Vector3(0, 10, -30);
        ufo.ufolight = Build.Obj("light", ufo.transform);
        ufo.ufolight.transform.localScale = new Vector3(1, 0, 1);
        Build.Frames(100);
        // After 100 frames the UFO has moved about 3 units along z from −30 and has grown its
        // light from height 0 to about 1.
        Assert.InRange(ufo.transform.position.z, -27f, -26.9f);
        Assert.InRange(ufo.ufolight.transform.localScale.y, 0.9f, 1.1f);
        var beam = Build.Obj("beam", ufo.transform).AddComponent<ScaleUfoLight>();
        beam.player = player.gameObject;
        Build.Frames(160);
        // 160 frames after the beam appears, the spawner is on while the UFO is still present; it
        // is gone within 300 frames more.
        Assert.True(player.GetComponent<SpawnerAI>().enabled && ufo != null);
        Build.Frames(300);
        Assert.True(ufo == null);
    }

    [Fact]
    public void AGraveyardEnemyRisesWhenTheSparkReachesIt()
    {
        var controller = Build.Controller("Graveyard");
        var spawner = controller.WillyPlayer.GetComponent<SpawnerAI>();
        var floor = new GameObject("floor", typeof(BoxCollider)) { tag = "Spawnable" };
        floor.GetComponent<BoxCollider>().size = new Vector3(20, 0.2f, 20);
        floor.transform.position = new Vector3(0, -0.1f, 0);
        // Seven aliens at toughness 5, on a 20 × 20 Spawnable floor. The alien_weapon_point object
        // is created for the alien code to find by name.
        spawner.EnemyArray = Enumerable.Repeat(Build.Enemy("Alien", typeof(AlienAI)), 7).ToArray();
        new GameObject("alien_weapon_point");
        spawner.enemy_spawner_obj = Engine.Prefab("spawn effect");
        spawner.isGraveYard = true;
        spawner.FireGlobe = Build.Obj("fire globe").transform;
        spawner.spark = Build.Inactive("spark");
        spawner.spark.transform.parent = spawner.transform;
        spawner.spark.AddComponent<move_spark>();
        spawner.SpawnerTough = 5;
        spawner.enabled = true;
        Build.Frames();
        var enemy = Engine.Objects().Single(g => g.name == "Alien(Clone)");
        // In graveyard mode the first enemy spawns hidden while the spark travels toward it.
        Assert.True(!enemy.activeSelf && spawner.spark.activeSelf);
        Build.Frames(45);
        Assert.True(!enemy.activeSelf && !spawner.spark.activeSelf);
        // The spark switches off exactly at the enemy's position, and the enemy appears by frame
        // 80.
        Assert.Equal(enemy.transform.position, spawner.spark.transform.position);
        Build.Frames(35);
        Assert.True(enemy.activeSelf);
    }

    [Fact]
    public void SatanBlinksAwayAndComesBackAtASpawnPoint()
    {
        Build.Controller("Hell");
        new GameObject("Willy_IN_Tpose");
        var satan = Build.Spawn<satanAI>(Build.Enemy("Satan", typeof(satanAI)), 0, 4);
        var blink = Build.Inactive("blink").AddComponent<SatanBlink>();
        blink.satan = satan.gameObject;
        blink.satanAIScript = satan;
        // All five spawn points share x 10, so Satan's x after his return shows he came back at
        // one of them.
        blink.satanSpawnPos = Enumerable.Range(0, 5).Select(i => Build.Obj("spawn" + i, null, 10, 0, i).gameObject).ToArray();
        blink.gameObject.SetActive(true);
        Build.Frames(45);
        // 45 frames in, Satan is hidden and his AI disabled.
        Assert.False(satan.gameObject.activeSelf || satan.enabled);
        Build.Frames(250);
        // After the blink, Satan and his AI are back on and the blink component has disabled
        // itself.
        Assert.True(satan.gameObject.activeSelf && satan.enabled && !blink.enabled);
        Assert.Equal(10f, satan.transform.position.x);
    }

    [Fact]
    public void TheFirstDoorsCameraHandsTheViewBackWhenItsAnimationEnds()
    {
        Build.Fresh();
        var cam = new GameObject("door camera", typeof(FirstDoor_AnimationEnd)).GetComponent<FirstDoor_AnimationEnd>();
        cam.MainCam = Build.Inactive("Main Camera");
        // The animation-end message alone must re-enable the main camera and hide the door camera.
        cam.SendMessage("AnimationEnd");
        Assert.True(cam.MainCam.activeSelf && !cam.gameObject.activeSelf);
    }
}
