// Stand-in for Unity's Animator (UnityEngine): a plain state table with triggers, timed events and state behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public class AnimationEventDef
    {
        public float time; public string method; public object arg;
    }

    // length <= 0: the state stays until a trigger or Play. next null: back to the default state.
    [Serializable]
    public class AnimatorState
    {
        public string name; public string trigger; public float length; public string next;
        public List<AnimationEventDef> events = new List<AnimationEventDef>();
        public List<Type> behaviours = new List<Type>();
        // An animated IsActive curve: child path -> active, applied when the state begins.
        public Dictionary<string, bool> active = new Dictionary<string, bool>();
        public AnimatorState Active(string path, bool on) { active[path] = on; return this; }
        public AnimatorState Event(float time, string method, object arg = null) { events.Add(new AnimationEventDef { time = time, method = method, arg = arg }); return this; }
        public AnimatorState Behaviour(Type t) { behaviours.Add(t); return this; }
        public AnimatorState Behaviour<T>() where T : StateMachineBehaviour => Behaviour(typeof(T));
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string n) => name != null && (n == name || n == "Base Layer." + name);
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public string defaultState;
        public List<AnimatorState> states = new List<AnimatorState>();
        public float speed { get; set; } = 1;
        [NonSerialized] AnimatorState current;
        [NonSerialized] float stateTime;
        [NonSerialized] bool fresh;
        [NonSerialized] Dictionary<AnimatorState, List<StateMachineBehaviour>> instances;

        public AnimatorState AddState(string name, string trigger = null, float length = 0, string next = null)
        {
            var s = new AnimatorState { name = name, trigger = trigger, length = length, next = next };
            states.Add(s);
            if (defaultState == null) defaultState = name;
            return s;
        }
        public string CurrentStateName => current?.name;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current);
        AnimatorStateInfo Info(AnimatorState s) => new AnimatorStateInfo
        {
            name = s?.name, length = s?.length ?? 0, normalizedTime = s != null && s.length > 0 ? stateTime / s.length : 0
        };
        List<StateMachineBehaviour> Behaviours(AnimatorState s)
        {
            instances = instances ?? new Dictionary<AnimatorState, List<StateMachineBehaviour>>();
            if (!instances.TryGetValue(s, out var list))
                instances[s] = list = s.behaviours.Select(t => (StateMachineBehaviour)ScriptableObject.CreateInstance(t)).ToList();
            return list;
        }
        void Enter(AnimatorState s, bool exitCurrent)
        {
            if (exitCurrent && current != null)
            {
                var old = current; var info = Info(old);
                foreach (var b in Behaviours(old)) Safe(() => b.OnStateExit(this, info, 0));
            }
            current = s; stateTime = 0; fresh = true;
            if (s != null) foreach (var kv in s.active) { var t = transform.Find(kv.Key); if (t != null) t.gameObject.SetActive(kv.Value); }
            if (s != null) { var info = Info(s); foreach (var b in Behaviours(s)) Safe(() => b.OnStateEnter(this, info, 0)); }
        }
        static void Safe(Action a) { try { a(); } catch (Exception e) { Engine.Report(e); } }
        AnimatorState Find(string n)
        {
            if (n == null) return null;
            if (n.StartsWith("Base Layer.")) n = n.Substring(11);
            return states.FirstOrDefault(s => s.name == n);
        }
        void OnEnable() => Enter(Find(defaultState) ?? states.FirstOrDefault(), false);

        /// <summary>
        /// A trigger jumps at once to the first state that lists it, from whatever state is
        /// current. It is dropped when the animator is inactive or no state matches. In Unity a
        /// trigger is a parameter that stays set until a transition consumes it or ResetTrigger
        /// clears it.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (!isActiveAndEnabled) return;
            var s = states.FirstOrDefault(x => x.trigger == name);
            if (s != null) Enter(s, true);
        }
        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var s = Find(stateName);
            if (s == null) { Debug.LogWarning($"Animator.Play: no state '{stateName}' on {name}"); return; }
            // Enter runs inside this call, so OnStateExit, OnStateEnter and the IsActive curve
            // apply before Play returns. Unity applies Play at the animator's next update, and its
            // transitions blend over time.
            Enter(s, true);
            if (normalizedTime > 0 && s.length > 0) stateTime = normalizedTime * s.length;
        }

        // Called by the frame loop with the scaled frame time.
        internal void Advance(float dt)
        {
            if (!isActiveAndEnabled || destroyed) return;
            if (current == null) { if (states.Count == 0) return; Enter(Find(defaultState) ?? states[0], false); }
            var s = current; float prev = stateTime; stateTime += dt * speed;
            foreach (var e in s.events.ToArray())
                if ((fresh ? e.time >= prev : e.time > prev) && e.time <= stateTime)
                {
                    gameObject.SendMessage(e.method, e.arg ?? Engine.NoArg, SendMessageOptions.RequireReceiver);
                    if (current != s || !isActiveAndEnabled) return;
                }
            fresh = false;
            var info = Info(s);
            foreach (var b in Behaviours(s)) Safe(() => b.OnStateUpdate(this, info, 0));
            if (current == s && s.length > 0 && stateTime >= s.length)
                Enter(Find(s.next ?? defaultState) ?? Find(defaultState), true);
        }
    }
}
