// Stand-in for the iTween tweening plugin: MoveTo (linear, with onupdate/oncomplete messages) and ShakePosition.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool shake;
    Vector3 from, to;
    float time = 1f, elapsed;
    int frame;

    // Keys are matched without regard to case ("onCompletetarget" is "oncompletetarget").
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float F(Hashtable a, string key, float dflt) => a.ContainsKey(key) ? Convert.ToSingle(a[key]) : dflt;

    /// <summary>
    /// Only time, x, y and z are read here, and motion is linear; iTween also honours keys such as
    /// delay and easetype, and its default ease is not linear.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        var p = target.transform.position;
        t.args = args; t.from = p; t.time = F(args, "time", 1f);
        t.to = new Vector3(F(args, "x", p.x), F(args, "y", p.y), F(args, "z", p.z));
    }

    // Shakes by up to the given amounts, fading out over `time` (default 1 s), then restores the position.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween t = null;
        foreach (var c in target.GetComponents<iTween>()) if (c.shake) t = c;
        if (t == null) { t = target.AddComponent<iTween>(); t.shake = true; t.from = target.transform.position; }
        t.args = args; t.time = F(args, "time", 1f); t.elapsed = 0;
        t.to = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0));
    }

    void Send(string key)
    {
        if (!(args[key] is string method)) return;
        var target = args[key + "target"] as GameObject ?? gameObject;
        var p = args[key + "params"];
        if (p == null) target.SendMessage(method); else target.SendMessage(method, p);
    }

    void Update()
    {
        if (args == null) return;
        elapsed += Time.deltaTime;
        float k = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        if (shake)
            transform.position = k < 1f ? from + to * ((1f - k) * ((frame++ & 1) == 0 ? 1f : -1f)) : from;
        else
            transform.position = Vector3.Lerp(from, to, k);
        if (!shake) Send("onupdate");
        if (k < 1f) return;
        Destroy(this);
        if (!shake) Send("oncomplete");
        args = null;
    }
}
