// Stand-in for the engine's scene loading and saved preferences. A scene switch happens at the end of
// the frame: the old scene's objects go, the name changes and Engine.SceneBuilder lets the host build
// the new scene. PlayerPrefs are kept in a file whose place is the setting PLAYER_PREFS_FILE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly string sceneName;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }

        // Loading rises to 0.9 over three frames and then waits for allowSceneActivation.
        internal void Step()
        {
            progress = Math.Min(0.9f, progress + 0.3f);
            if (progress < 0.9f || !allowSceneActivation) return;
            progress = 1f;
            isDone = true;
            Engine.loads.Remove(this);
            Engine.pendingScene = sceneName;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        values[line[0]] = line[1] == "int" ? int.Parse(line[2]) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        // A new run of the player reads the saved file again; what was not saved is gone.
        internal static void Reload() => values = null;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p =>
            p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        // The build order: each scene gets the next index the first time it is loaded.
        internal static readonly List<string> loaded = new List<string>();

        internal static int BuildIndex(string scene)
        {
            if (!loaded.Contains(scene)) loaded.Add(scene);
            return loaded.IndexOf(scene);
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            BuildIndex(sceneName);
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            BuildIndex(sceneName);
            var op = new AsyncOperation(sceneName);
            Engine.loads.Add(op);
            return op;
        }
    }
}
