/*
 * Drives the game from text commands. Start resets every settable static field in the game's
 * assembly, reruns the type initializers and registers each scene builder. It then loads the
 * requested scene and runs one frame. Run reads commands line by line, echoes each one and writes
 * what Do returns for it. Do splits a command on spaces and either feeds input followed by frames,
 * or prints state gathered by the depth-first walk in All. The ids map is shared by Blocks, the
 * drag check and Screen, and lasts until the next Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part that Unity plays: registers the scenes, runs frames and turns typed commands into input.
public static class Host
{
    /// <summary>
    /// Block numbers handed out by the blocks command. An object keeps the number it first got,
    /// numbering starts at 1, and entries are only dropped by Start, so a number is not reused
    /// within one run.
    /// </summary>
    static readonly Dictionary<GameObject, int> ids = new Dictionary<GameObject, int>();
    /// <summary>
    /// Used for every number parsed from commands and printed by Show and Blocks, so "0.5" always
    /// means a half with a dot, whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void Start(string scene = "Title", int? seed = null, string dataDir = null, bool log = false)
    {
        EngineHost.Reset();
        ids.Clear();
        // A start is a new process: the game's static fields (BGM key, flags, model singletons) start over.
        foreach (var t in typeof(SoundSystemManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            // Each settable static field first goes back to its type's default: 0, false or a
            // zeroed struct through Activator for value types, null otherwise. Readonly and const
            // fields are left alone.
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            // The static constructor runs after the reset so field initializers with non-default
            // values are put back; in the other order the reset would wipe them again.
            t.TypeInitializer?.Invoke(null, null);
            // Generic type definitions were filtered out above, so a closed generic base class is
            // only reached through BaseType; its private static instance field is cleared so
            // nothing from the previous run stays there.
            for (var b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType) b.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
        }
        EngineHost.LogToStdout = log;
        if (dataDir != null) Application.persistentDataPath = dataDir;
        if (seed.HasValue) EngineHost.Seed(seed.Value);
        // A type named ...Scene with a public Build method is registered under its name minus the
        // last five characters, so GachaScene becomes "Gacha". Build must be static, void and
        // parameterless, or CreateDelegate throws.
        foreach (var t in typeof(Host).Assembly.GetTypes().Where(t => t.Name.EndsWith("Scene") && t.GetMethod("Build") != null))
            EngineHost.RegisterScene(t.Name.Substring(0, t.Name.Length - 5), (Action)Delegate.CreateDelegate(typeof(Action), t.GetMethod("Build")));
        EngineHost.LoadScene(scene);
        // The loaded scene gets one frame before any command is read.
        EngineHost.Frame();
    }

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo, which lets
            // command files carry comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // The "> " echo pairs each command with its output, and the flush after each command
            // keeps interactive output from being held back.
            output.WriteLine("> " + line);
            output.Write(Do(line));
            output.Flush();
        }
    }

    // Runs one command and returns what it prints.
    public static string Do(string line)
    {
        var sb = new StringBuilder();
        // Runs of spaces are collapsed, so parts[0] is the command word for any non-blank line.
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument reads as an empty string instead of throwing, so "click" alone still
        // goes through the lookup, with an empty name.
        string Arg(int i) => parts.Length > i ? parts[i] : "";
        // Everything after the second word, rejoined with single spaces: "type NameField Ann  Lee"
        // sets the text to "Ann Lee".
        string rest = parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : "";
        switch (parts[0])
        {
            // "wait 1.5" hands 1.5 seconds to EngineHost.Run.
            case "wait": EngineHost.Run(float.Parse(Arg(1), inv)); break;
            // Handlers are called directly through onClick rather than through pointer events. A
            // missing or non-interactable button is only reported. Each input command ends with a
            // frame, so its effects show in the next command's output.
            case "click":
                var b = Find(Arg(1))?.GetComponent<Button>();
                if (b == null) sb.AppendLine("no button " + Arg(1));
                else if (!b.interactable) sb.AppendLine("not interactable " + Arg(1));
                else { b.onClick.Invoke(); EngineHost.Frame(); }
                break;
            case "slide":
                var s = Find(Arg(1))?.GetComponent<Slider>();
                if (s == null) sb.AppendLine("no slider " + Arg(1));
                else { s.value = float.Parse(Arg(2), inv); EngineHost.Frame(); }
                break;
            case "type":
                var t = Find(Arg(1))?.GetComponent<Text>();
                if (t == null) sb.AppendLine("no text " + Arg(1));
                else { t.text = rest; EngineHost.Frame(); }
                break;
            // Any direction word other than "left" swipes right.
            case "swipe": Swipe(Arg(1), Arg(2) == "left", sb); break;
            // A tap is a single touch-up at the point, with no touch-down before it.
            case "tap":
                var p = Screen(Arg(1));
                EasyTouch.RaiseTouchUp(p);
                EngineHost.Frame();
                break;
            case "drag":
                // All #ID arguments are checked before any event is raised, so an unknown number
                // is reported instead of making Screen throw halfway through a drag. With #1 to #4
                // listed, "drag #2 #9" prints "no block #9".
                var bad = parts.Skip(1).FirstOrDefault(q => q.StartsWith("#") && !ids.ContainsValue(int.Parse(q.Substring(1))));
                if (bad != null) { sb.AppendLine("no block " + bad + " (see blocks)"); break; }
                var pts = parts.Skip(1).Select(Screen).ToList();
                // Start at the first point, then one swipe event and frame for each later point,
                // then end at the last point. With a single point, start and end fall on the same
                // spot and no move is sent.
                EasyTouch.RaiseSwipeStart(pts[0]); EngineHost.Frame();
                foreach (var q in pts.Skip(1)) { EasyTouch.RaiseSwipe(q); EngineHost.Frame(); }
                EasyTouch.RaiseSwipeEnd(pts[pts.Count - 1]); EngineHost.Frame();
                break;
            case "show": Show(sb); break;
            case "blocks": Blocks(sb); break;
            case "tree":
                // With an argument, only the found subtree is printed, and nothing if it is not
                // found; without one, every active root is printed.
                foreach (var r in parts.Length > 1 ? new[] { Find(Arg(1)) }.Where(o => o != null) : EngineHost.Roots.Where(o => o.activeSelf)) Tree(r, 0, sb);
                break;
            default: sb.AppendLine("unknown command " + parts[0]); break;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Sends drag events straight to the object's own handler components at a fixed height, moving
    /// 200 pixels from x 320 to 120 (left) or 520 (right). Begin gets a frame of its own; drag and
    /// end share the next one.
    /// </summary>
    static void Swipe(string name, bool left, StringBuilder sb)
    {
        var go = Find(name);
        if (go == null) { sb.AppendLine("no object " + name); return; }
        Vector2 from = new Vector2(320, 568), to = new Vector2(left ? 120 : 520, 568);
        foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(new PointerEventData { position = from });
        EngineHost.Frame();
        foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData { position = to });
        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(new PointerEventData { position = to });
        EngineHost.Frame();
    }

    // X,Y in world units, or #ID of a listed block: its current position; returned as a screen point.
    static Vector2 Screen(string p)
    {
        Vector3 w;
        // A #ID follows the block to where it is now, not where blocks printed it. "1.5,-2"
        // becomes world point (1.5, -2, 0). Either way the point is projected through Camera.main.
        if (p.StartsWith("#")) w = ids.First(kv => kv.Value == int.Parse(p.Substring(1))).Key.transform.position;
        else { var xy = p.Split(','); w = new Vector3(float.Parse(xy[0], inv), float.Parse(xy[1], inv), 0); }
        return Camera.main.WorldToScreenPoint(w);
    }

    public static IEnumerable<GameObject> All(bool activeOnly = true)
    {
        // Preorder, depth-first: roots are pushed reversed and children last-to-first, so they pop
        // in their own order. With activeOnly set, an inactive object is skipped with its whole
        // subtree. The walk is lazy and starts over on each enumeration.
        var stack = new Stack<GameObject>(EngineHost.Roots.Reverse());
        while (stack.Count > 0)
        {
            var go = stack.Pop();
            if (activeOnly && !go.activeSelf) continue;
            yield return go;
            var kids = new List<GameObject>();
            foreach (Transform c in go.transform) kids.Add(c.gameObject);
            for (int i = kids.Count - 1; i >= 0; i--) stack.Push(kids[i]);
        }
    }

    public static string PathOf(GameObject go)
    {
        var names = new List<string>();
        for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.gameObject.name);
        return string.Join("/", names);
    }

    // A name or a path: the first part matches an active object anywhere, the rest its children;
    // a part may end in [i] to take the i-th of that name (from 0).
    public static GameObject Find(string path)
    {
        // found is null only before the first segment; after that it holds every match of the path
        // so far.
        IEnumerable<GameObject> found = null;
        foreach (var seg in path.Split('/'))
        {
            int idx = -1; var name = seg;
            var k = seg.IndexOf('[');
            // "Star[2]" becomes name Star, index 2. A bracket at the very start (k == 0) stays
            // part of the name.
            if (k > 0 && seg.EndsWith("]")) { idx = int.Parse(seg.Substring(k + 1, seg.Length - k - 2)); name = seg.Substring(0, k); }
            // The first segment searches the whole active walk; later segments look only at the
            // active direct children of every current match.
            var cands = found == null ? All().Where(o => o.name == name)
                : found.SelectMany(o => o.transform.Cast<Transform>().Select(t => t.gameObject)).Where(o => o.activeSelf && o.name == name);
            // An index picks the i-th match in walk order across all parents, so "Star[1]" is the
            // second Star found. An index out of range leaves nothing, and Find returns null.
            // Without an index, all matches carry on and the first match of the last segment is
            // returned.
            found = idx >= 0 ? cands.Skip(idx).Take(1).ToList() : cands.ToList();
        }
        return found?.FirstOrDefault();
    }

    static void Show(StringBuilder sb)
    {
        // Objects follow walk order, with one line for each enabled Text, enabled Button, Slider
        // and EnergyBar. Slider values use "0.##", so 0.5 prints as 0.5 and 1 as 1.
        sb.AppendLine("scene: " + Application.loadedLevelName);
        foreach (var go in All())
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) sb.AppendLine($"{PathOf(go)}: \"{text.text}\"");
            var b = go.GetComponent<Button>();
            if (b != null && b.enabled) sb.AppendLine($"{PathOf(go)} [button{(b.interactable ? "" : ", disabled")}]");
            var s = go.GetComponent<Slider>();
            if (s != null) sb.AppendLine($"{PathOf(go)} = {s.value.ToString("0.##", inv)}");
            var e = go.GetComponent<EnergyBar>();
            if (e != null) sb.AppendLine($"{PathOf(go)} = {e.valueCurrent}/{e.valueMax}");
        }
        // The sound manager is searched among inactive objects too. Its private _sourceBgm is read
        // by name, and the bgm line appears only when that source has a clip.
        var sound = All(false).Select(o => o.GetComponent<SoundSystemManager>()).FirstOrDefault(c => c != null);
        var bgm = sound == null ? null : EngineHost.Get(sound, "_sourceBgm") as AudioSource;
        if (bgm != null && bgm.clip != null)
            sb.AppendLine($"bgm: {bgm.clip.name}{(bgm.isPlaying ? "" : " (stopped)")} volume {bgm.volume.ToString("0.##", inv)} pitch {bgm.pitch.ToString("0.##", inv)}");
    }

    static void Blocks(StringBuilder sb)
    {
        // Both tags are listed in walk order; a block seen for the first time gets ids.Count + 1,
        // the next free number.
        foreach (var go in All().Where(o => o.tag == "Block" || o.tag == "BombBlock"))
        {
            if (!ids.TryGetValue(go, out var id)) ids[go] = id = ids.Count + 1;
            var pos = go.transform.position;
            var sr = go.GetComponent<SpriteRenderer>();
            var bc = go.GetComponent<BlockController>();
            // One line per block: number, name, position to two decimals, sprite name (empty when
            // missing), and "fixed" when its BlockController's FixedFlag is set.
            sb.AppendLine($"#{id} {go.name} {pos.x.ToString("0.00", inv)},{pos.y.ToString("0.00", inv)} {sr?.sprite?.name}{(bc != null && bc.FixedFlag ? " fixed" : "")}");
        }
    }

    static void Tree(GameObject go, int depth, StringBuilder sb)
    {
        // Indents two spaces per level and names every component except Transform; inactive
        // children are left out.
        sb.AppendLine(new string(' ', depth * 2) + go.name + " (" + string.Join(", ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + ")");
        foreach (Transform c in go.transform) if (c.gameObject.activeSelf) Tree(c.gameObject, depth + 1, sb);
    }
}
