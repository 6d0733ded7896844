// The start: it does the engine's part for the first level. It builds in code the objects that the
// Home scene would hold, with the game's own components, plays their animator controllers (moving to
// a state when its trigger is set and sending that clip's animation event), and plays a fixed number
// of frames with a few scripted touches. It prints a line whenever what the player sees changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the run's shared state: BuildHome fills player, controller and door, which Show, Nearest
/// and Turn read every frame, and shown keeps the last printed status so Show prints only changes.
/// </summary>
static class Program
{
    static PlayerDetection player;
    static GameController controller;
    static GameObject door;
    static string shown;

    static int Main()
    {
        Engine.Reset("Home");
        PlayerPrefs.DeleteAll();
        BuildHome();
        Engine.Run(1);
        Show();
        // The level opens: its controller takes the first step and places the first spawn area.
        StaticVariables.GameController.SetActive(true);
        Show();
        // Each frame sets the stick and action inputs, turns set triggers into animations and
        // events, runs the frame and prints any change.
        for (int frame = 0; frame < 1400; frame++)
        {
            var goblin = Nearest();
            // With no live goblin the turn is 0, so after the first 80 frames the stick is
            // released and the player stands still.
            float turn = goblin != null ? Turn(goblin) : 0;
            // Walk forward into the spawn area, then turn to face the nearest goblin and attack.
            if (frame < 80)
                Stick(new Vector2(0, 200));
            else if (Math.Abs(turn) > 15)
                Stick(new Vector2(Math.Sign(turn) * 200, 0));
            else
                Release();
            // A live goblin gets the action button pressed on every 25th frame and let go on all
            // others, so each press lasts one frame: frames 100 and 125 press, 101 to 124 do not.
            if (goblin != null && frame % 25 == 0)
                player.ActionButtonClicked();
            else
                player.ActionButtonExit();
            // Triggers the scripts set during the last frame become states and animation events
            // here, before the next frame runs, so a clip's event reaches its script one frame
            // after its trigger.
            PlayAnimators();
            Engine.Run(1);
            Show();
        }
        return 0;
    }

    /// <summary>
    /// The finger goes down here on every new touch, and the stick measures its pull from this
    /// point.
    /// </summary>
    static readonly Vector2 stickCentre = new Vector2(200, 200);
    static bool touching;

    // A finger on the joystick, pushed by offset pixels from where it went down.
    static void Stick(Vector2 offset)
    {
        // The first call only puts the finger down at the centre, giving no pull; later calls move
        // it to centre plus offset. Example: Stick((0, 200)) twice sends Began at (200, 200), then
        // Moved at (200, 400), a 200 pixel pull upward.
        Engine.Touch(touching ? stickCentre + offset : stickCentre, touching ? TouchPhase.Moved : TouchPhase.Began);
        touching = true;
    }

    static void Release()
    {
        if (touching) Engine.Touch(stickCentre, TouchPhase.Ended);
        touching = false;
    }

    static void Show()
    {
        string weapon = player.weaponName.text + " " + player.ammoText.text;
        int drops = Engine.Objects().Count(g => g.name == "Diamond(Clone)" || g.name == "HealthPack(Clone)");
        // The door reads as closed only when its Y angle is exactly 0; BuildHome sets it to 90, so
        // it reads open until something turns it.
        string line = $"scene {SceneManager.GetActiveScene().name} | energy {StaticVariables.WillyEnergy} (bar {StaticVariables.EnergyLevel.anchoredPosition.y}) | gems {player.DiamondText.text} | {weapon.Trim()} | enemies alive {StaticVariables.EnemyNo_Instatntiate} | drops {drops} | door {(door.transform.eulerAngles.y == 0 ? "closed" : "open")}{(controller.DoorOpenKey.activeSelf ? " | key shown" : "")} | controller steps {controller.Gamelevel}";
        if (line != shown) Console.WriteLine($"{Time.time,6:F2}s  {line}");
        shown = line;
    }

    /// <summary>
    /// Only goblins that are active, still have GoblinAI enabled and are not dying count; the
    /// nearest to the player is returned, or null when there is none.
    /// </summary>
    static GameObject Nearest() => Engine.Objects().Where(g => g.name == "Goblin(Clone)" && g.activeInHierarchy && g.GetComponent<GoblinAI>().enabled && !g.GetComponent<GoblinAI>().diebool)
        .OrderBy(g => (g.transform.position - player.transform.position).magnitude).FirstOrDefault();

    // How far the player must turn to face the goblin, in degrees; positive is to the right.
    static float Turn(GameObject goblin)
    {
        var to = goblin.transform.position - player.transform.position;
        // Vector3.Angle is unsigned, from 0 to 180, and the sign comes from the Y of the cross
        // product: forward (0, 0, 1) and a goblin along (1, 0, 0) give Y = 1, a right turn. A
        // goblin exactly ahead or exactly behind gives 0.
        return Vector3.Angle(player.transform.forward, to) * Math.Sign(Vector3.Cross(player.transform.forward, to).y);
    }

    // The animator controllers: a set trigger plays its state and sends that clip's event; a state
    // that has played to its end goes back to idle.
    static readonly (string trigger, string state, string message, int argument)[] Clips =
    {
        ("AttackTrigger", "attack", "EnemyReactionEvent", 7), ("ReactionTrigger", "reaction", "WillyGotHit", 5),
        ("attack_trigger", "attack", "WillyReactionEvent", 1), ("reaction_trigger", "reaction", "EnemyReactionStartEvent", 0),
        ("block_trigger", "block", "EnemyBlockStartEvent", 0), ("die_trigger", "die", "dieEvent", 0),
    };

    static void PlayAnimators()
    {
        foreach (var animator in Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Animator>()).Where(a => a != null))
        {
            // Clips is searched in order and the first set trigger wins, so one clip starts per
            // animator per frame and any other set trigger waits for a later frame; with none set,
            // the default tuple has a null trigger.
            var clip = Clips.FirstOrDefault(c => animator.GetBool(c.trigger));
            if (clip.trigger != null)
            {
                animator.ResetTrigger(clip.trigger);
                animator.Play(clip.state, 0, 0);
                if (clip.argument != 0) animator.SendMessage(clip.message, clip.argument);
                else animator.SendMessage(clip.message);
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 && !animator.GetCurrentAnimatorStateInfo(0).IsName("die"))
            {
                // Only a finished attack sends its end event; a finished die state is left
                // playing, so the dead never return to idle.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("attack")) animator.SendMessage("EnemyAttackEndEvent");
                animator.Play("idle", 0, 0);
            }
        }
    }

    /// <summary>
    /// Objects start inactive so their fields can be set first; the caller activates them, as it
    /// does for the door, the player and the controller, and the rest stay inactive.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static T Widget<T>(string name) where T : Component => new GameObject(name, typeof(RectTransform), typeof(T)).GetComponent<T>();

    /// <summary>
    /// Takes name and tag in pairs, all with the same length; the first pair becomes the layer's
    /// default state, and an odd count throws on the last name.
    /// </summary>
    static void States(Animator animator, float length, params string[] nameAndTag)
    {
        for (int i = 0; i < nameAndTag.Length; i += 2) animator.AddState(nameAndTag[i], nameAndTag[i + 1], length);
    }

    /// <summary>
    /// Names and children matter: satanAI finds the player by the name Willy_IN_Tpose and the
    /// children RayStartPoint and LifeBar, and puts its focus outline on the first child, which is
    /// why the goblin's model is added before its other children.
    /// </summary>
    static void BuildHome()
    {
        new GameObject("EnergyLevel", typeof(RectTransform));
        new GameObject("Main Camera", typeof(Camera), typeof(GrayscaleEffect)) { tag = "MainCamera" }.GetComponent<GrayscaleEffect>().enabled = false;
        new GameObject("WILLY_DIE_EFFECT", typeof(willy_die_effect));
        Make("analytics", new GameObject("AnalyticParent").transform);
        new GameObject("Ad", typeof(AdManager));
        new GameObject("joystick", typeof(Joystick));
        var floor = new GameObject("floor", typeof(BoxCollider)) { tag = "Spawnable" };
        floor.GetComponent<BoxCollider>().size = new Vector3(30, 0.2f, 30);
        floor.transform.position = new Vector3(0, -0.1f, 0);

        door = Make("door", null, typeof(DoorClose));
        door.GetComponent<DoorClose>().enabled = false;
        door.SetActive(true);
        door.transform.eulerAngles = new Vector3(0, 90, 0);
        // The level's door script, which is not among these scripts, makes this door the current one.
        StaticVariables.CurrentDoor = door;

        var goblin = Engine.Prefab("Goblin", typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider), typeof(PublicEnemyAI), typeof(effect_setting), typeof(GoblinAI));
        States(goblin.GetComponent<Animator>(), 0.6f, "idle", "idle", "attack", "EnemyAttacks", "reaction", "EnemyReactions", "block", "EnemyBlocks", "die", "EnemyDie");
        goblin.GetComponent<NavMeshAgent>().stoppingDistance = 0.4f;
        goblin.GetComponent<BoxCollider>().size = new Vector3(0.4f, 1, 0.4f);
        goblin.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        var effects = goblin.GetComponent<effect_setting>();
        effects.dieEffect = effects.hitEffect = Engine.Prefab("goblin effect");
        goblin.GetComponent<GoblinAI>().ThisEnemyHealth = 3;
        goblin.GetComponent<GoblinAI>().lifeBarRatio = 0.33f;
        var model = new GameObject("model", typeof(SkinnedMeshRenderer));
        model.transform.parent = goblin.transform;
        model.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Legacy Shaders/Diffuse")), new Material(Shader.Find("Legacy Shaders/Diffuse")) };
        new GameObject("bar", typeof(Renderer)).transform.parent = Make("LifeBar", goblin.transform).transform;
        var rayStart = new GameObject("RayStartPoint");
        rayStart.transform.parent = goblin.transform;
        rayStart.transform.localPosition = new Vector3(0, 0.3f, 0.1f);

        var area = Engine.Prefab("EnemyCollider", typeof(BoxCollider), typeof(SpawnAreaController));
        area.GetComponent<BoxCollider>().isTrigger = true;
        area.transform.position = new Vector3(0, 0.5f, 3);

        var willy = Make("Willy_IN_Tpose", null, typeof(Animator), typeof(CharacterController), typeof(PlayerDetection), typeof(SpawnerAI),
            typeof(PlayerMovement), typeof(mouseRotation), typeof(PatchPos));
        willy.tag = "Player";
        States(willy.GetComponent<Animator>(), 0.5f, "idle", "idle", "attack", "WillyAttacks", "reaction", "WillyReactions");
        var body = willy.GetComponent<CharacterController>();
        body.radius = 0.15f;
        body.height = 1f;
        // Radius 0.15 and height 1 centred at 0.5 put the capsule's bottom at Y = 0, on the
        // floor's top, whose 0.2 high box is centred at -0.1.
        body.center = new Vector3(0, 0.5f, 0);
        player = willy.GetComponent<PlayerDetection>();
        // Every public Text field of PlayerDetection gets its own widget named after the field, so
        // a new Text field needs no change here.
        foreach (var f in typeof(PlayerDetection).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(player, Widget<Text>(f.Name));
        player.weaponName.text = "HAND";
        player.weaponStripe = Widget<Image>("weaponStripe");
        player.WeaponsArray = Enumerable.Range(0, 5).Select(i => Make("weapon" + i)).ToArray();
        foreach (var name in new[] { "upgradeButton", "fullupgradeText", "diamondGlow", "gemStorePanal", "after_death_ui" })
            typeof(PlayerDetection).GetField(name).SetValue(player, Make(name));
        player.normal_ui = new GameObject("normal_ui");
        var spawner = willy.GetComponent<SpawnerAI>();
        spawner.EnemyArray = new[] { goblin, goblin };
        spawner.enemy_spawner_obj = Engine.Prefab("spawn effect");
        spawner.enabled = false;
        willy.SetActive(true);

        controller = Make("GameController", null, typeof(GameController)).GetComponent<GameController>();
        controller.WillyPlayer = willy.transform;
        controller.Enemy_Collider_Array = new[] { area };
        controller.DoorOpenKey = Make("DoorOpenKey");
        controller.Diamond = Engine.Prefab("Diamond", typeof(BoxCollider), typeof(DiamondPickup));
        controller.Diamond.GetComponent<BoxCollider>().isTrigger = true;
        controller.HealthPack = Engine.Prefab("HealthPack");
        controller.gameObject.SetActive(true);
    }
}
