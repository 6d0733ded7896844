// Stand-in for the engine's Animator. The controller asset is the host's part: it names the states
// (AddState, stand-in only) and moves between them with Play; each layer's current state plays on in
// scaled time. Parameters (int, float, bool, trigger) are kept; there are no automatic transitions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class State { public string name, tag; public float length; public int layer; }

        List<State> states = new List<State>();
        Dictionary<int, (State state, float time)> current = new Dictionary<int, (State, float)>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<int, float> weights = new Dictionary<int, float>();

        /// <summary>Stand-in only: adds a state of the controller; a layer's first state is its default.</summary>
        public void AddState(string name, string tag = "", float length = 1f, int layer = 0)
        {
            states.Add(new State { name = name, tag = tag, length = length, layer = layer });
            if (!current.ContainsKey(layer)) current[layer] = (states.Last(), 0f);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var state = states.FirstOrDefault(s => s.name == stateName && (layer < 0 || s.layer == layer));
            // An unknown state is ignored silently here; Unity also leaves the state unchanged but
            // logs a warning.
            if (state == null) return;
            bool same = current.TryGetValue(state.layer, out var playing) && playing.state == state;
            float time = float.IsNegativeInfinity(normalizedTime) ? (same ? playing.time : 0f) : normalizedTime;
            current[state.layer] = (state, time);
        }

        internal void Advance(float deltaTime)
        {
            foreach (var layer in current.Keys.ToList())
            {
                var (state, time) = current[layer];
                current[layer] = (state, time + deltaTime / state.length);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            current.TryGetValue(layerIndex, out var c) ? new AnimatorStateInfo(c.state.name, c.state.tag, c.time, c.state.length) : default;

        // No transitions run in the stand-in, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        /// <summary>
        /// Parameters never declared are created on first set here, while Unity keeps only the
        /// controller's declared parameters and warns about others.
        /// </summary>
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f;

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char ch in name) hash = (hash ^ ch) * 16777619;
            return (int)hash;
        }

        internal override void OnCloned()
        {
            states = new List<State>(states);
            current = states.GroupBy(s => s.layer).ToDictionary(g => g.Key, g => (g.First(), 0f));
            ints = new Dictionary<string, int>(ints);
            floats = new Dictionary<string, float>(floats);
            bools = new Dictionary<string, bool>(bools);
            weights = new Dictionary<int, float>(weights);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name, tag;
        public float normalizedTime { get; }
        public float length { get; }
        public int nameHash => name == null ? 0 : Animator.StringToHash("Base Layer." + name);

        internal AnimatorStateInfo(string name, string tag, float normalizedTime, float length)
        {
            this.name = name;
            this.tag = tag;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public bool IsName(string name) => this.name != null && (this.name == name || "Base Layer." + this.name == name);
        public bool IsTag(string tag) => this.tag != null && this.tag == tag;
    }
}
