// Stand-in for Unity's UI, events, event systems, scene manager and ad service (UnityEngine.*): plain, no layout or drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    // A call wired in a scene or prefab: a method by name on a target (component or object), with an optional argument.
    // targetPath is used when the target was outside the prefab: it is looked up with GameObject.Find at Invoke.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string targetPath, component, method;
        public object arg;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistent = new List<PersistentCall>();
        List<PersistentCall> P => persistent ?? (persistent = new List<PersistentCall>());
        public void AddPersistentListener(Component target, string method, object arg = null) => AddPersistent(target, null, null, method, arg);
        internal void AddPersistent(Object target, string path, string component, string method, object arg) =>
            P.Add(new PersistentCall { target = target, targetPath = path, component = component, method = method, arg = arg });
        protected void InvokePersistent(object value, bool hasValue)
        {
            foreach (var p in P.ToArray())
            {
                object target = p.target;
                if (p.target is null && p.targetPath != null)
                {
                    var g = GameObject.Find(p.targetPath);
                    target = g == null ? null : p.component == null ? g : (object)g.GetComponent(p.component);
                }
                if (target == null || (target is Object o && o == null)) continue;
                var arg = p.arg ?? (hasValue ? value : Engine.NoArg);
                if (!Engine.Call(target, p.method, arg)) Debug.LogError($"UnityEvent: {target.GetType().Name} has no method '{p.method}'");
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Only persistent calls run. Unlike Unity, there is no AddListener, so runtime listeners
        /// cannot be attached to these events.
        /// </summary>
        public void Invoke() { InvokePersistent(null, false); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) { InvokePersistent(arg0, true); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData
    {
        public BaseEventData() { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData() { }
        public Vector2 position { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
    public class RawImage : MaskableGraphic
    {
    }
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        /// <summary>
        /// Nothing in this stub ever fires onClick, so callers must invoke it themselves. Unity's
        /// Button invokes it on a pointer click or submit while the button is active and
        /// interactable.
        /// </summary>
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }
    // Setting value clamps it to [minValue, maxValue] and fires onValueChanged when it changes.
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get => m_Value; set => Set(value); }
        void Set(float v)
        {
            v = Mathf.Clamp(v, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (v == m_Value) return;
            m_Value = v; m_OnValueChanged?.Invoke(v);
        }
    }
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ScaleWithScreenSize = 1 }
        public enum ScreenMatchMode { Expand = 1 }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, so none of Unity's scene loading or scene query members exist.
    /// </summary>
    public class SceneManager { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
    // Ready after Initialize; Show reports at once. The host sets SimulateReady / SimulateResult.
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool testMode { get; private set; }
        public static string gameId { get; private set; }
        public static bool SimulateReady { get; set; } = true;
        public static ShowResult SimulateResult { get; set; } = ShowResult.Finished;
        public static int ShowCount { get; private set; }
        public static void Initialize(string appId, bool testMode) { isInitialized = true; gameId = appId; Advertisement.testMode = testMode; }
        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string zoneId) => isInitialized && SimulateReady;
        public static void Show(string zoneId, ShowOptions options)
        {
            ShowCount++;
            var result = IsReady(zoneId) ? SimulateResult : ShowResult.Failed;
            if (options?.resultCallback != null) { try { options.resultCallback(result); } catch (Exception e) { Engine.Report(e); } }
        }
        internal static void ResetState() { isInitialized = false; SimulateReady = true; SimulateResult = ShowResult.Finished; ShowCount = 0; gameId = null; }
    }
}
