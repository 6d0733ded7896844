// Stand-in for the engine's drawing, sound, input, screen and application services. Nothing is drawn
// or played: each call keeps its state or is recorded, so a run can read what the game asked for.
// Input is what the host presses for the next frame (Engine.PressKey, Engine.Touch, Engine.ClickButton).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public string name { get; private set; }
        public static Shader Find(string name) => shaders.TryGetValue(name, out var s) ? s : shaders[name] = new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source) : this(source.shader)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    // Reading material or materials gives this renderer its own copies of the shared materials, as
    // the engine does.
    public class Renderer : Component
    {
        Material[] shared = { new Material(Shader.Find("Standard")) };
        bool instanced;
        internal bool seen;
        public bool enabled = true;

        public Material[] sharedMaterials { get => shared; set { shared = value; instanced = false; } }
        public Material sharedMaterial { get => shared[0]; set => shared[0] = value; }
        public Material[] materials { get { Instance(); return shared; } }
        public Material material { get { Instance(); return shared[0]; } }
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        void Instance()
        {
            if (instanced) return;
            shared = shared.Select(m => new Material(m)).ToArray();
            instanced = true;
        }

        internal override void OnCloned()
        {
            shared = (Material[])shared.Clone();
            instanced = false;
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Light : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = Color.white;
        public bool HitTest(Vector3 screenPosition) => isActiveAndEnabled && pixelInset.Contains(screenPosition);
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame (stand-in only).</summary>
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
        internal static readonly HashSet<string> clicked = new HashSet<string>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
        public static bool Button(Rect position, string text) => clicked.Contains(text);
    }

    public class AudioClip : Object
    {
        public float length { get; }
        /// <summary>Stand-in only: a clip is an asset, so the host makes it with its length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        /// <summary>The movies the game asked to play (stand-in only).</summary>
        public static readonly List<string> played = new List<string>();
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => played.Add(path);
    }

    public static class Screen
    {
        // The screen size is a setting: SCREEN_WIDTH and SCREEN_HEIGHT, 1920 by 1080 by default.
        public static int width { get; set; } = Setting("SCREEN_WIDTH", 1920);
        public static int height { get; set; } = Setting("SCREEN_HEIGHT", 1080);
        static int Setting(string name, int fallback) => int.TryParse(Environment.GetEnvironmentVariable(name), out var v) ? v : fallback;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKeyDown(string name) => keys.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static Touch[] touches => touchList.ToArray();

        internal static void Clear()
        {
            keys.Clear();
            touchList.Clear();
            GUI.clicked.Clear();
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>Settable here only, so a run can play on another platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>What the game asked of the device (stand-in only).</summary>
        public static string openedURL;
        public static bool quitRequested;

        public static void OpenURL(string url) => openedURL = url;
        public static void Quit() => quitRequested = true;
        public static int loadedLevel => SceneManagement.SceneManager.BuildIndex(SceneManagement.SceneManager.active);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.loaded[index]);
    }
}
