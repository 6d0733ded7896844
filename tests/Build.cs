using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one shared helper: it does the engine's part for a test, building in code the objects that a
/// scene or prefab would hold, with the game's real components.
/// </summary>
static class Build
{
    // The shared state as the game starts, to put back before each test.
    static readonly (FieldInfo field, object value)[] Initial = typeof(StaticVariables).GetFields().Select(f => (f, Copy(f.GetValue(null)))).ToArray();

    static object Copy(object value) => value is Array array ? array.Clone() : value;

    /// <summary>A new run of the player in the named scene: no objects, saved state or shared state.</summary>
    public static void Fresh(string scene = "Home")
    {
        var prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", prefs);
        File.Delete(prefs);
        foreach (var (field, value) in Initial) field.SetValue(null, Copy(value));
        Engine.Reset(scene);
        Engine.SceneBuilder = null;
        UnityEngine.Random.InitState(0);
        Handheld.played.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        InApp.oneTimeClicked = true;
        Joystick.actionOn = false;
        Joystick.position = Vector2.zero;
    }

    public static void Frames(int count = 1) => Engine.Run(count);

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>An inactive object, so its scripts wake only when the test has set them up.</summary>
    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Fills each unset GameObject, Transform and UI field with a new inactive object of that name,
    /// as the scene's references would be. A Transform field gets a body, for the prefabs that fly.
    /// </summary>
    public static T Fill<T>(T component)
    {
        foreach (var f in component.GetType().GetFields().Where(f => f.GetValue(component) == null))
        {
            if (f.FieldType == typeof(GameObject))
                f.SetValue(component, Inactive(f.Name));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(component, Inactive(f.Name).AddComponent<Rigidbody>().transform);
            else if (f.FieldType.Namespace == "UnityEngine.UI")
                f.SetValue(component, new GameObject(f.Name, typeof(RectTransform), f.FieldType).GetComponent(f.FieldType));
        }
        return component;
    }

    public static Animator States(Animator animator, params string[] nameAndTag)
    {
        for (int i = 0; i < nameAndTag.Length; i += 2) animator.AddState(nameAndTag[i], nameAndTag[i + 1]);
        return animator;
    }

    /// <summary>
    /// Plays frames as the animator controller would: a set trigger moves at once to the state that
    /// next names (null while the current state lets no transition out), and a state that has
    /// played to its end goes back to "idle".
    /// </summary>
    public static void Animate(Animator animator, int frames, string trigger, Func<Animator, string> next)
    {
        for (int i = 0; i < frames; i++)
        {
            string state = animator.GetBool(trigger) ? next(animator) : null;
            if (state != null)
            {
                animator.ResetTrigger(trigger);
                animator.Play(state, 0, 0);
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                animator.Play("idle", 0, 0);
            Frames();
        }
    }

    /// <summary>
    /// The player "Willy_IN_Tpose" with its HUD, energy bar, camera and die effect, started by one
    /// frame. Its Animator's states carry the tags that PlayerDetection reads.
    /// </summary>
    public static PlayerDetection Player(float x = 0, float z = 0)
    {
        new GameObject("EnergyLevel", typeof(RectTransform));
        new GameObject("Main Camera", typeof(Camera), typeof(GrayscaleEffect)) { tag = "MainCamera" }.GetComponent<GrayscaleEffect>().enabled = false;
        new GameObject("WILLY_DIE_EFFECT", typeof(willy_die_effect));
        var go = Inactive("Willy_IN_Tpose");
        go.tag = "Player";
        go.transform.position = new Vector3(x, 0, z);
        States(go.AddComponent<Animator>(), "idle", "idle", "attack", "WillyAttacks", "pistol", "PistolAttacks",
            "magazine", "MagazineLoading", "cartridge", "CatridgeLoading", "reaction", "WillyReactions");
        var body = go.AddComponent<CharacterController>();
        body.radius = 0.15f;
        body.center = new Vector3(0, 0.5f, 0);
        body.height = 1f;
        var player = go.AddComponent<PlayerDetection>();
        player.WeaponsArray = Enumerable.Range(0, 5).Select(i => Inactive("weapon" + i)).ToArray();
        Fill(player).normal_ui.SetActive(true);
        go.AddComponent<SpawnerAI>().enabled = false;
        go.AddComponent<PlayerMovement>();
        go.AddComponent<mouseRotation>();
        go.AddComponent<PatchPos>();
        go.SetActive(true);
        Frames();
        return player;
    }

    /// <summary>
    /// The level's GameController, asleep after its Awake as in the scene, with the player and the
    /// level's objects and prefabs. Setting it active runs one step.
    /// </summary>
    public static GameController Controller(string scene)
    {
        Fresh(scene);
        var player = Player();
        Obj("analytic", Obj("AnalyticParent").transform).SetActive(false);
        var controller = Inactive("GameController").AddComponent<GameController>();
        controller.WillyPlayer = player.transform;
        controller.Enemy_Collider_Array = Enumerable.Range(0, 17).Select(i => Engine.Prefab("EnemyCollider" + i)).ToArray();
        controller.weaponsArray = Enumerable.Range(0, 4).Select(i => Inactive("weapon pickup" + i)).ToArray();
        controller.graveyardBonusPos = Enumerable.Range(0, 6).Select(i => Obj("bonus" + i, null, i, 0, 5).transform).ToArray();
        controller.topFloorFirst = Obj("top floor").AddComponent<MeshCollider>();
        controller.topFloorFirst.enabled = false;
        controller.EnemyBoss = Engine.Prefab("Boss");
        controller.grimreaperDummy = Engine.Prefab("dummy");
        controller.Diamond = Diamond();
        controller.HealthPack = Engine.Prefab("HealthPack");
        controller.enemy_boss_explotion = Engine.Prefab("explosion");
        Fill(controller).gameObject.SetActive(true);
        return controller;
    }

    /// <summary>The diamond drop's prefab: a trigger box with its pickup.</summary>
    public static GameObject Diamond()
    {
        var diamond = Engine.Prefab("Diamond", typeof(BoxCollider), typeof(DiamondPickup));
        diamond.GetComponent<BoxCollider>().isTrigger = true;
        return diamond;
    }

    /// <summary>
    /// An enemy prefab as the scene's would be: Animator with its tagged states, agent, box,
    /// PublicEnemyAI, effects, the AI, a model (child 0), "LifeBar" and "RayStartPoint".
    /// </summary>
    public static GameObject Enemy(string name, Type kind)
    {
        var prefab = Engine.Prefab(name, typeof(Animator), typeof(NavMeshAgent), typeof(BoxCollider), typeof(PublicEnemyAI));
        States(prefab.GetComponent<Animator>(), "idle", "idle", "attack", "EnemyAttacks", "reaction", "EnemyReactions", "die", "EnemyDie");
        prefab.GetComponent<NavMeshAgent>().stoppingDistance = 0.4f;
        prefab.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        prefab.GetComponent<BoxCollider>().size = new Vector3(0.4f, 1, 0.4f);
        var effects = prefab.AddComponent<effect_setting>();
        effects.dieEffect = effects.hitEffect = effects.venomEffect = effects.screechEffect = Engine.Prefab("effect");
        var ai = Fill(prefab.AddComponent(kind));
        kind.GetField("lifeBarRatio")?.SetValue(ai, 0.1f);
        Obj("model", prefab.transform).AddComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Legacy Shaders/Diffuse")), new Material(Shader.Find("Legacy Shaders/Diffuse")) };
        Obj("bar", Obj("LifeBar", prefab.transform).transform).AddComponent<Renderer>();
        Obj("RayStartPoint", prefab.transform, 0, 0.3f, 0.1f);
        return prefab;
    }

    /// <summary>Places a copy of the prefab, as a spawner would.</summary>
    public static T Spawn<T>(GameObject prefab, float x, float z) where T : Component =>
        ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity)).GetComponent<T>();
}
