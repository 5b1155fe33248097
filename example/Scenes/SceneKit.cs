using System;
using UnityEngine;
using UnityEngine.UI;

// Helpers for the scene builders: what a Unity scene file would hold, made in code.
public static class SceneKit
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    // Adds a component and sets its serialized fields: Add<T>(go, "field", value, "field2", value2 ...).
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        Set(c, fields);
        return c;
    }

    public static void Set(Component c, params object[] fields)
    {
        for (int i = 0; i + 1 < fields.Length; i += 2) EngineHost.Set(c, (string)fields[i], fields[i + 1]);
    }

    public static Text Text(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, Sprite sprite = null, float x = 0, float y = 0)
    {
        var i = Obj(name, parent, x, y).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    // A button whose onClick calls target.method (a binding made in the inspector).
    public static Button Button(string name, GameObject parent, Component target, string method, object arg = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, arg);
        return b;
    }

    // A blank sprite named like the art it stands for; a placeholder file when the path exists.
    public static Sprite Sprite(string name)
    {
        var s = Resources.Load<Sprite>(name);
        if (s != null) return s;
        s = UnityEngine.Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    public static Sprite[] Sprites(string prefix, int count)
    {
        var list = new Sprite[count];
        for (int i = 0; i < count; i++) list[i] = Sprite(prefix + (i + 1));
        return list;
    }
}
