// Stand-in for Unity's UI, events, event systems, scene manager and ad service (UnityEngine.*): plain, no layout or drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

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
        public void AddPersistentListener(GameObject target, string method, object arg = null) => AddPersistent(target, null, null, method, arg);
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
        protected static void Run(Action a) { try { a(); } catch (Exception e) { Engine.Report(e); } }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls;
        List<UnityAction> C => calls ?? (calls = new List<UnityAction>());
        public void AddListener(UnityAction call) => C.Add(call);
        public void RemoveListener(UnityAction call) => C.Remove(call);
        public void RemoveAllListeners() => C.Clear();
        public void Invoke() { InvokePersistent(null, false); foreach (var a in C.ToArray()) Run(() => a()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls;
        List<UnityAction<T0>> C => calls ?? (calls = new List<UnityAction<T0>>());
        public void AddListener(UnityAction<T0> call) => C.Add(call);
        public void RemoveListener(UnityAction<T0> call) => C.Remove(call);
        public void RemoveAllListeners() => C.Clear();
        public void Invoke(T0 arg0) { InvokePersistent(arg0, true); foreach (var a in C.ToArray()) Run(() => a(arg0)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { public virtual bool IsActive() => isActiveAndEnabled; }
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() { if (current == null) current = this; }
    }
    public class BaseEventData
    {
        public BaseEventData() { }
        public BaseEventData(EventSystem eventSystem) { }
        public bool used { get; private set; }
        public void Use() => used = true;
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData() { }
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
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
        public virtual Material material { get; set; }
        public Canvas canvas => GetComponentInParent<Canvas>();
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public Type type { get; set; }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual void Select() { }
    }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }
    // Setting value clamps it to [minValue, maxValue] and fires onValueChanged when it changes.
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public Direction direction { get; set; }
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
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float scaleFactor { get; set; } = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Application.LoadLevel(sceneName);
    }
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
        public static string LastZone { get; private set; }
        public static void Initialize(string appId) => Initialize(appId, false);
        public static void Initialize(string appId, bool testMode) { isInitialized = true; gameId = appId; Advertisement.testMode = testMode; }
        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string zoneId) => isInitialized && SimulateReady;
        public static void Show() => Show(null, null);
        public static void Show(string zoneId) => Show(zoneId, null);
        public static void Show(string zoneId, ShowOptions options)
        {
            ShowCount++; LastZone = zoneId;
            var result = IsReady(zoneId) ? SimulateResult : ShowResult.Failed;
            if (options?.resultCallback != null) { try { options.resultCallback(result); } catch (Exception e) { Engine.Report(e); } }
        }
        internal static void ResetState() { isInitialized = false; SimulateReady = true; SimulateResult = ShowResult.Finished; ShowCount = 0; LastZone = null; gameId = null; }
    }
}
