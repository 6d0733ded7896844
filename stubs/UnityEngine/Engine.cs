// Stand-in for the engine's player loop. Engine is the stand-in-only entry: the host (the example or a
// test) builds objects, then calls Engine.Run to play frames at a fixed step, so runs are the same
// every time. It keeps the objects, sends the messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnGUI, OnDisable), runs coroutines and Invoke, destroys objects and switches scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float resumeAt;
            public int steppedFrame;
            public Coroutine handle;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string pendingScene;
        internal static int frame;

        /// <summary>The host builds a scene's objects here when the game loads that scene.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Clears every object, timer, input and scene, and starts in the named scene.</summary>
        public static void Reset(string sceneName)
        {
            objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
            pendingScene = null;
            frame = 0;
            Time.Reset();
            Input.Clear();
            Physics.Reset();
            PlayerPrefs.Reload();
            Purchasing.UnityPurchasing.approveNext = false;
            SceneManager.active = sceneName;
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(string name) => Input.keys.Add(name.ToLowerInvariant());

        /// <summary>Gives a touch of this finger for the next frame.</summary>
        public static void Touch(Vector2 position, TouchPhase phase, int fingerId = 0) => Input.touchList.Add(new Touch { position = position, phase = phase, fingerId = fingerId });

        /// <summary>Clicks the GUI.Button with this text in the next frame.</summary>
        public static void ClickButton(string text) => GUI.clicked.Add(text);

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void PauseApp(bool paused)
        {
            foreach (var b in Behaviours()) Call(b, "OnApplicationPause", paused, true);
        }

        /// <summary>Plays frames at a fixed step of real time; scaled time follows Time.timeScale.</summary>
        public static void Run(int frames, float step = 0.02f)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                Time.Advance(step);
                foreach (var b in Behaviours().Where(b => !b.started))
                    if (b.isActiveAndEnabled)
                    {
                        b.started = true;
                        Call(b, "Start", null, false);
                    }
                Physics.Step();
                Send("Update");
                RunInvokes();
                RunRoutines();
                foreach (var a in Live<Animator>()) a.Advance(Time.deltaTime);
                Send("LateUpdate");
                // Nothing is drawn, so a renderer is seen by the camera whenever it is on.
                foreach (var r in Objects().SelectMany(g => g.components.OfType<Renderer>()).ToList())
                {
                    if (r.isVisible && !r.seen)
                        foreach (var b in r.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started).ToList()) Call(b, "OnBecameVisible", null, false);
                    r.seen = r.isVisible;
                }
                GUI.drawn.Clear();
                Send("OnGUI");
                RunDestroys();
                foreach (var op in loads.ToList()) op.Step();
                if (pendingScene != null) SwitchScene();
                Input.Clear();
            }
        }

        /// <summary>
        /// Stand-in only: a prefab, an asset outside the scene. It gets no messages and is never found;
        /// Instantiate makes live copies of it.
        /// </summary>
        public static GameObject Prefab(string name, params Type[] componentTypes)
        {
            var go = new GameObject(name) { asset = true };
            foreach (var t in componentTypes) go.AddComponent(t);
            return go;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>Every live object, active or not (stand-in only).</summary>
        public static List<GameObject> Objects() => objects.Where(g => !g.destroyed).ToList();
        internal static IEnumerable<GameObject> Roots() => Objects().Where(g => g.transform.parent == null);

        internal static List<T> Live<T>() where T : Behaviour =>
            Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c.isActiveAndEnabled).ToList();

        static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().Where(b => b.awoken).ToList();

        // A behaviour that an earlier one switched off or destroyed this frame is passed over.
        static void Send(string message)
        {
            foreach (var b in Behaviours().Where(b => b.started))
                if (b.isActiveAndEnabled) Call(b, message, null, false);
        }

        // Runs a change to an object's active flag or parent, then sends Awake, OnEnable or
        // OnDisable to each object whose active-in-hierarchy state changed.
        internal static void ChangeActivity(GameObject go, Action change)
        {
            var tree = Tree(go.transform).Select(t => t.gameObject).ToList();
            var before = tree.ToDictionary(g => g, g => g.activeInHierarchy);
            change();
            foreach (var g in tree)
            {
                if (before[g] == g.activeInHierarchy) continue;
                foreach (var c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    if (g.activeInHierarchy) Wake(b);
                    else
                    {
                        StopRoutines(b);
                        if (b.enabled_) Call(b, "OnDisable", null, false);
                    }
                }
            }
        }

        internal static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, false);
            }
            if (b.enabled_ && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        // Calls a message method by name (any access level), passing the argument when the method
        // takes one; a method that returns IEnumerator is started as a coroutine.
        internal static bool Call(MonoBehaviour target, string name, object arg, bool withArg)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            var method = found.FirstOrDefault(m => m.GetParameters().Length == (withArg && arg != null ? 1 : 0)) ?? found.FirstOrDefault();
            if (method == null) return false;
            object result;
            try
            {
                result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine) StartRoutine(target, routine);
            return true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == (object)owner);

        static void Step(Routine r)
        {
            r.steppedFrame = frame;
            while (true)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    if (r.stack.Count > 0) continue;
                    routines.Remove(r);
                    r.handle.done = true;
                    return;
                }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = top.Current;
                if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r) || r.steppedFrame == frame) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                bool ready = r.wait switch
                {
                    WaitForSeconds _ => Time.time >= r.resumeAt,
                    AsyncOperation op => op.isDone,
                    Coroutine c => c.done,
                    _ => true
                };
                if (ready) Step(r);
            }
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (Time.time < i.due) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method, null, false);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if ((object)obj != null) destroys.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToList())
            {
                if (Time.time < d.due) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            // No OnDestroy message is sent when an object or component is destroyed here, unlike
            // Unity, which calls OnDestroy on each of its scripts that has been awoken; a
            // destroyed script that was active and enabled gets only OnDisable, so cleanup placed
            // in OnDestroy never runs under this stub.
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ChangeActivity(go, () => go.activeSelf_ = false);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var t in Tree(go.transform))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.isActiveAndEnabled && c is MonoBehaviour m)
                {
                    StopRoutines(m);
                    Call(m, "OnDisable", null, false);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void SwitchScene()
        {
            foreach (var go in Roots().Where(g => !g.asset)) DestroyNow(go);
            routines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
            SceneManager.active = pendingScene;
            pendingScene = null;
            Time.levelLoadTime = Time.time;
            SceneBuilder?.Invoke(SceneManager.active);
        }

        // Instantiate: copies a GameObject tree with its components. References inside the copied
        // tree point to the copies; a script keeps only its serialized fields (public or
        // [SerializeField]), as the engine copies them.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.ToList())
                if (pair.Value is MonoBehaviour b) CopyFields((MonoBehaviour)pair.Key, b, map);
            if (copy.activeInHierarchy)
                foreach (var t in Tree(copy.transform).Where(t => t.gameObject.activeInHierarchy).ToList())
                    foreach (var c in t.gameObject.components.ToList()) Wake(c);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source) { name = source.name, tag = source.tag, layer = source.layer, activeSelf_ = source.activeSelf_ };
            map[source] = copy;
            foreach (var c in source.components.Where(c => !c.destroyed))
            {
                var cc = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CloneEngineComponent();
                if (c is MonoBehaviour mb) ((MonoBehaviour)cc).enabled_ = mb.enabled_;
                else cc.OnCloned();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            Register(copy);
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (var child in source.transform.children.Where(c => !c.destroyed)) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    var value = f.GetValue(from);
                    if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is object o && map.TryGetValue(o, out var m)) copy.SetValue(m, i);
                        value = copy;
                    }
                    else if (value != null && map.TryGetValue(value, out var mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { internal bool done; }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static float levelLoadTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            // realtimeSinceStartup grows by exactly the fixed step each frame, ignoring timeScale,
            // rather than following the wall clock as in Unity; with the default step, 50 frames
            // give exactly one second however long they take to run.
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = levelLoadTime = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        // The game logs a great deal every frame; the log is written out only when the setting
        // UNITY_LOG is set.
        static readonly bool show = Environment.GetEnvironmentVariable("UNITY_LOG") != null;
        public static void Log(object message) { if (show) Console.Error.WriteLine(message); }
        /// <summary>
        /// An error goes through the same path as a plain message, so it is written only when
        /// UNITY_LOG is set and carries no error level, unlike Unity, which always records LogError
        /// as an error in the console.
        /// </summary>
        public static void LogError(object message) => Log(message);
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view (and in the
        /// Game view when gizmos are on) for one frame.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
