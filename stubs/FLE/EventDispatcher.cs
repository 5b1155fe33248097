// Stand-in for the FLE event library (UnionAssets.FLE): named events with and without data on a MonoBehaviour.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
    public delegate void EventHandlerFunction();
    public delegate void DataEventHandlerFunction(CEvent e);

    public interface IDispatcher { }

    public class CEvent
    {
        public CEvent(int id, string name, object data, IDispatcher dispatcher)
        { this.id = id; this.name = name; this.data = data; this.dispatcher = dispatcher; }
        public int id { get; }
        public string name { get; }
        public object data { get; }
        public IDispatcher dispatcher { get; }
        // A handler whose target is a destroyed engine object is skipped.
        public bool canBeDisptached(object val) => !(val is Object o) || o != null;
    }

    public class EventDispatcher : MonoBehaviour, IDispatcher
    {
        // Listeners are runtime state: a copy made by Instantiate starts with none.
        [System.NonSerialized] readonly Dictionary<string, List<EventHandlerFunction>> plain = new Dictionary<string, List<EventHandlerFunction>>();
        [System.NonSerialized] readonly Dictionary<string, List<DataEventHandlerFunction>> withData = new Dictionary<string, List<DataEventHandlerFunction>>();

        static List<T> Of<T>(Dictionary<string, List<T>> d, string k)
        { if (!d.TryGetValue(k, out var l)) d[k] = l = new List<T>(); return l; }

        public void addEventListener(string eventName, EventHandlerFunction handler) => Of(plain, eventName).Add(handler);
        public void addEventListener(string eventName, DataEventHandlerFunction handler) => Of(withData, eventName).Add(handler);
        public void removeEventListener(string eventName, DataEventHandlerFunction handler) { if (withData.TryGetValue(eventName, out var l)) l.Remove(handler); }
        public void clearEvents() { plain.Clear(); withData.Clear(); }

        public void dispatch(string eventName) => dispatch(eventName, null);
        public void dispatch(string eventName, object data)
        {
            var e = new CEvent(eventName.GetHashCode(), eventName, data, this);
            // Copies, so handlers may add or remove listeners while the event runs.
            if (withData.TryGetValue(eventName, out var dl))
                foreach (var h in dl.ToArray()) if (e.canBeDisptached(h.Target)) h(e);
            if (plain.TryGetValue(eventName, out var pl))
                foreach (var h in pl.ToArray()) if (e.canBeDisptached(h.Target)) h();
        }

        protected virtual void OnDestroy() => clearEvents();
    }
}
