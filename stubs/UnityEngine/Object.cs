// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain replacement so the game's scripts run without the engine. Only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject built by name registers itself with Engine and keeps its components in a
    /// list whose first entry is its Transform, or a RectTransform when that type is asked for.
    /// Cloning, destruction, activation changes, waking and message calls go through Engine.
    /// Comparing with null and the bool conversion treat a destroyed object as null. Lookups skip
    /// destroyed components and objects that are not active in the hierarchy. Enabling or disabling
    /// a behaviour calls OnEnable or OnDisable only after it has woken.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        // A bare object for Instantiate, which copies the components itself.
        internal GameObject(GameObject source) { }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            bool rect = componentTypes.Contains(typeof(RectTransform));
            components.Add(rect ? new RectTransform() : new Transform());
            components[0].gameObject = this;
            Engine.Register(this);
            foreach (var t in componentTypes)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && !asset && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            Engine.ChangeActivity(this, () => activeSelf_ = value);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(b, methodName, value, true);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/');
                foreach (var root in Engine.Roots().Where(g => g.name == parts[0] && g.activeInHierarchy))
                {
                    var t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that was never defined gives null in this stub, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Objects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        // Instantiate copies an engine component field by field, then lets it fix up what it owns.
        internal Component CloneEngineComponent() => (Component)MemberwiseClone();
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;

        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (gameObject.activeInHierarchy && this is MonoBehaviour b && b.awoken)
                    Engine.Call(b, value ? "OnEnable" : "OnDisable", null, false);
            }
        }

        public bool isActiveAndEnabled => enabled_ && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public void Invoke(string methodName, float time) => Engine.ScheduleInvoke(this, methodName, time);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
