// The console host: plays Unity's part for the scenes built in example/Scenes. It loads a scene
// through its [Scene] builder and runs the player's typed commands (see Help).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Holds only the Quit flag per instance; the scene builder table is static, filled by the first
/// Start and shared by every later Host.
/// </summary>
public class Host
{
    /// <summary>
    /// Returned by the help command and also appended to the reply for an unknown command.
    /// </summary>
    public const string Help =
        "tap X Y | press OBJECT METHOD [ARG...] | drag ITEM TARGET | drag ITEM X Y | key NAME | wait SECONDS\n" +
        "show OBJECT[.FIELD] | scene NAME | seed N | lang en|ko | help | quit\n" +
        "OBJECT: a GameObject name, a path (Canvas/Bar) or a component type name; quote names with spaces.";

    /// <summary>
    /// Maps each name listed in a [Scene] attribute on a public static method of this assembly to
    /// that method; a method listing two names gets two entries.
    /// </summary>
    static Dictionary<string, MethodInfo> builders;
    /// <summary>
    /// Set by the quit command or when the game requested quitting; once true, Do neither steps a
    /// freshly loaded scene nor adds the quit note again.
    /// </summary>
    public bool Quit;

    /// <summary>Resets the engine, points it at a data folder (a new one when null), seeds Random, loads the scene
    /// and runs its first frame (every Start has run before the player's first command, as in Unity).</summary>
    public static Host Start(string scene, string dataDir = null, int seed = 1)
    {
        // Invariant culture makes number parsing and printing independent of the machine, so "0.5"
        // reads and prints the same everywhere.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Built once, since the assembly's types never change; ToDictionary throws if two methods
        // claim the same scene name.
        builders ??= typeof(Host).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
            .SelectMany(m => (m.GetCustomAttribute<SceneAttribute>()?.Names ?? new string[0]).Select(n => (n, m)))
            .ToDictionary(p => p.n, p => p.m);
        EngineHost.Reset();
        // Without dataDir each Start gets a fresh temp folder named by a 32-hex-digit GUID, so
        // files saved by earlier runs are not seen.
        EngineHost.DataPath = dataDir ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        EngineHost.SceneBuilder = name =>
        {
            // An unknown scene name fails with the list of known names.
            if (!builders.TryGetValue(name, out var m)) throw new ArgumentException("no scene " + name + "; scenes: " + string.Join(", ", builders.Keys));
            // Builders take no parameters; reflection wraps what they throw, so the inner
            // exception is rethrown to show the builder's own message.
            try { m.Invoke(null, null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        };
        // Seeded before loading, so Random calls made while building and starting the scene repeat
        // for the same seed.
        Random.InitState(seed);
        EngineHost.LoadScene(scene);
        EngineHost.Step();
        return new Host();
    }

    /// <summary>Runs one command; prints its result and returns the log lines it caused with that result.</summary>
    public string Do(string line)
    {
        // Log size before the command, so only lines this command adds are returned.
        int logged = EngineHost.Log.Count;
        string r;
        // Tokens are either a double-quoted run or a run of non-spaces, then stripped of quotes:
        // press "Main Button" Buy 3 gives press, Main Button, Buy, 3. Missing arguments throw and
        // come back as error: text.
        try { r = Run(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray()); }
        catch (Exception e) { r = "error: " + (e is TargetInvocationException t ? t.InnerException : e).Message; }
        // A scene the game loaded in this command's last frame runs its first frame too, so its Start has run.
        if (EngineHost.SceneFrame == Time.frameCount && !Quit) EngineHost.Step();
        // Reported once: the check on Quit stops the note being added on every later command.
        if (Application.quitRequested && !Quit)
        {
            Quit = true;
            r += "\nthe game quit (Application.Quit)";
        }
        // Blank and # lines give an empty result and print nothing, though the returned text still
        // ends with that empty result.
        if (r != "") Console.WriteLine(r);
        return string.Join("\n", EngineHost.Log.Skip(logged).Append(r));
    }

    string Run(string[] a)
    {
        // Empty lines and lines starting with # do nothing, so command scripts can hold comments.
        if (a.Length == 0 || a[0].StartsWith("#")) return "";
        // Parses token i invariantly; a bad number throws FormatException, which Do turns into an
        // error line.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "tap": EngineHost.Tap(new Vector2(F(1), F(2))); return "tapped " + a[1] + " " + a[2];
            case "press": return Press(a[1], a[2], a.Skip(3).ToArray());
            // More than three tokens means drag ITEM X Y: no target and the point comes from X and
            // Y. Otherwise a[2] names the target and Drag replaces the zero point, e.g. drag Coin
            // 100 200 has four tokens.
            case "drag": return Drag(a[1], a.Length > 3 ? null : a[2], a.Length > 3 ? new Vector2(F(2), F(3)) : Vector2.zero);
            // Case-insensitive, so key space finds KeyCode.Space.
            case "key": EngineHost.HoldKey(Enum.Parse<KeyCode>(a[1], true)); return "held " + a[1];
            case "wait": EngineHost.Run(F(1)); return "waited " + a[1] + " s";
            case "show": return Show(a[1]);
            // Steps once after loading, so the new scene's Start has run before the reply.
            case "scene": EngineHost.LoadScene(a[1]); EngineHost.Step(); return "loaded " + a[1];
            case "seed": Random.InitState(int.Parse(a[1])); return "seeded " + a[1];
            case "lang":
                // Any value other than ko selects English.
                Application.systemLanguage = a[1] == "ko" ? SystemLanguage.Korean : SystemLanguage.English;
                return "language " + Application.systemLanguage + " (read by scenes loaded from now on)";
            case "help": return Help;
            case "quit":
                // As a phone's quit: the live scripts get OnApplicationQuit (unless the game quit itself already).
                if (!Application.quitRequested) Application.Quit();
                // Set after Application.Quit, so Do's quitRequested check sees Quit already true
                // and adds no second note.
                Quit = true;
                return "bye";
        }
        return "unknown command " + a[0] + "\n" + Help;
    }

    /// <summary>
    /// Direct children only, in transform order.
    /// </summary>
    static IEnumerable<GameObject> Children(GameObject g) =>
        Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject);

    /// <summary>GameObjects named so (or carrying a component of that type), then down a path; active ones first.</summary>
    public static List<GameObject> Find(string path)
    {
        // Names are matched exactly; inactive objects are included.
        var parts = path.Split('/');
        var all = Object.FindObjectsOfType<GameObject>(true);
        var list = all.Where(g => g.name == parts[0]).ToList();
        // The component-type lookup is only a fallback, so an object name always wins over a type
        // name.
        if (list.Count == 0) list = all.Where(g => g.GetComponents<Component>().Any(c => c.GetType().Name == parts[0])).ToList();
        // Each later segment keeps the direct children with that name: Canvas/Bar is every child
        // Bar of every Canvas.
        foreach (var p in parts.Skip(1)) list = list.SelectMany(g => Children(g).Where(c => c.name == p)).ToList();
        // OrderBy is stable, so active objects come first and keep their found order among
        // themselves.
        return list.OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
    }

    /// <summary>
    /// Takes the first match, so an active object is preferred; throws when nothing matches.
    /// </summary>
    static GameObject FindOne(string path) => Find(path).FirstOrDefault() ?? throw new ArgumentException("no object " + path);

    // Components of the object, the one whose type OBJECT names first.
    static IEnumerable<Component> Components(GameObject go, string path)
    {
        // Only the last path segment counts: for Canvas/Bar a component type named Bar is tried
        // first, the rest keep GetComponents order.
        string last = path.Split('/').Last();
        return go.GetComponents<Component>().OrderBy(c => c.GetType().Name == last ? 0 : 1);
    }

    /// <summary>
    /// Walks the matching objects and each one's components in order; the first public method with
    /// that name and argument count is invoked.
    /// </summary>
    string Press(string obj, string method, string[] args)
    {
        foreach (var go in Find(obj))
            foreach (var c in Components(go, obj))
            {
                var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                var button = go.GetComponent<Button>();
                // Checked only once a method is found; a disabled or non-interactable Button
                // refuses the press without trying further objects.
                if (button != null && (!button.enabled || !button.interactable)) return obj + " is disabled";
                var ps = m.GetParameters();
                object r = null;
                // Arguments go through Arg; a conversion error is not a TargetInvocationException,
                // so it reaches Do as an error line.
                try { r = m.Invoke(c, args.Select((a, i) => Arg(a, ps[i].ParameterType)).ToArray()); }
                catch (TargetInvocationException e)
                {
                    // As an onClick handler's exception in Unity: logged, and the frame goes on.
                    EngineHost.Exceptions.Add(e.InnerException);
                    Debug.LogException(e.InnerException);
                }
                // One frame runs after the press, even when the handler threw.
                EngineHost.Step();
                // A non-void result is shown through Fmt; if the call threw, r stays null and
                // prints as = null.
                return ("pressed " + obj + "." + method + " " + string.Join(" ", args)).TrimEnd() + (m.ReturnType == typeof(void) ? "" : " = " + Fmt(r));
            }
        // Find runs again only to tell a missing object from a missing method.
        return Find(obj).Count == 0 ? "no object " + obj : "no method " + method + " with " + args.Length + " argument(s) on " + obj;
    }

    static object Arg(string s, Type t)
    {
        // Enums parse case-insensitively; numbers, bools and strings convert invariantly, e.g. 2.5
        // to a float parameter.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        // Any other parameter type treats the token as an object name, passing the GameObject or
        // its component of that type.
        var go = FindOne(s);
        return t == typeof(GameObject) ? go : go.GetComponent(t) ?? throw new ArgumentException(s + " has no " + t.Name);
    }

    string Drag(string itemName, string targetName, Vector2 point)
    {
        var item = FindOne(itemName);
        GameObject target = null;
        if (targetName != null)
        {
            target = FindOne(targetName);
            // A RectTransform's position is used directly as the screen point, as on the overlay
            // canvas; other targets are projected through Camera.main.
            point = target.transform is RectTransform ? (Vector2)target.transform.position : (Vector2)Camera.main.WorldToScreenPoint(target.transform.position);
        }
        else
        {
            // The first UI hit under the point that is not the item itself, up to its drop handler.
            var hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = point }, hits);
            // Hits on the item or anything under it are skipped, since the dragged item would
            // otherwise be hit first.
            var hit = hits.Select(h => h.gameObject).FirstOrDefault(g => !g.transform.IsChildOf(item.transform));
            // Climbs to the nearest parent with a drop handler; with none, target stays null and
            // the item lands at the point.
            target = (hit?.GetComponentInParent<IDropHandler>() as Component)?.gameObject;
        }
        // OnBeginDrag sees the item's starting position; the pointer then moves, and OnDrag,
        // OnDrop and OnEndDrag follow in that order.
        var data = new PointerEventData(EventSystem.current) { position = item.transform.position, pointerDrag = item };
        foreach (var h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        EngineHost.MousePosition = point;
        data.position = point;
        // The item snaps to the target's position, or to the point with z 0.
        item.transform.position = target != null ? target.transform.position : (Vector3)point;
        foreach (var h in item.GetComponents<IDragHandler>()) h.OnDrag(data);
        if (target != null)
        {
            // Drop handlers see the target as the object under the pointer.
            data.pointerEnter = target;
            foreach (var h in target.GetComponents<IDropHandler>()) h.OnDrop(data);
        }
        foreach (var h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        EngineHost.Step();
        return "dragged " + item.name + " to " + (target != null ? target.name : point.ToString());
    }

    string Show(string what)
    {
        string obj = what, field = null;
        // The whole text is tried as an object first, so names containing dots still resolve.
        var gos = Find(what);
        int dot = what.LastIndexOf('.');
        // Only when that fails is it split at the last dot: Bar.fillAmount gives object Bar and
        // field fillAmount; a leading dot is never split.
        if (gos.Count == 0 && dot > 0) { obj = what.Substring(0, dot); field = what.Substring(dot + 1); gos = Find(obj); }
        if (gos.Count == 0) return "no object " + what;
        var go = gos[0];
        if (field != null)
        {
            foreach (var c in Components(go, obj))
            {
                // A public field wins over a property of the same name; components are tried in
                // Components order.
                var f = c.GetType().GetField(field);
                var p = f == null ? c.GetType().GetProperty(field) : null;
                if (f != null || p != null) return what + " = " + Fmt(f != null ? f.GetValue(c) : p.GetValue(c));
            }
            return "no field " + field + " on " + obj;
        }
        // Counts the active matches; (3 of them) appears only when more than one is active.
        int alive = gos.Count(g => g.activeInHierarchy);
        string s = what + ": " + (go.activeInHierarchy ? "active" : "inactive") + (alive > 1 ? " (" + alive + " of them)" : "");
        // Legacy Text is read before TextMeshPro text.
        string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_Text>()?.text;
        if (text != null) s += " text \"" + text + "\"";
        var image = go.GetComponent<Image>();
        // Fill is shown only for Filled images.
        if (image != null && image.type == Image.Type.Filled) s += " fill " + Fmt(image.fillAmount);
        return s;
    }

    static string Fmt(object v)
    {
        // Unity's == treats destroyed objects as null; live ones print by name.
        if (v is Object o) return o == null ? "null" : o.name;
        if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
        // Strings are excluded because they are IEnumerable too; other collections print element
        // by element, e.g. an int array 1, 2 gives [1, 2].
        if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Fmt)) + "]";
        return v?.ToString() ?? "null";
    }
}
