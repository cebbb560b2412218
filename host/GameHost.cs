// The host example: it does the Unity player's part for the scripts — registers the scenes, starts at the first one,
// runs the frame loop and carries out the commands a player would give, printing what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Values the host reads once at startup; each field keeps its default unless Parse meets the
/// matching option.
/// </summary>
public class HostSettings
{
    public string dataPath = "savedata";
    public string server = "127.0.0.1:8090";
    public bool online;
    public int seed = 1;
    public int firstScene;
    /// <summary>
    /// phone has no default, so it stays null unless --phone is given, and the constructor passes
    /// it on as it is.
    /// </summary>
    public string device = "device-0001", phone;
    /// <summary>
    /// projectPath has no option of its own; it is found once, when the settings object is created.
    /// </summary>
    public string projectPath = FindProject();

    static string FindProject()
    {
        // Walks up from the executable's folder until one holds Game.csproj; GetDirectoryName
        // returns null above the root, which ends the loop and falls back to the current
        // directory.
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (File.Exists(Path.Combine(dir, "Game.csproj"))) return dir;
        return Directory.GetCurrentDirectory();
    }

    public static HostSettings Parse(string[] args)
    {
        HostSettings s = new HostSettings();
        // Options are read left to right, so a repeated option keeps its last value; value options
        // take the next argument by ++i, so a trailing "--seed" throws IndexOutOfRangeException
        // and "--seed x" a FormatException, and Main calls this outside its try.
        for (int i = 0; i < args.Length; i++)
            switch (args[i])
            {
                case "--data": s.dataPath = args[++i]; break;
                case "--server": s.server = args[++i]; break;
                case "--online": s.online = true; break;
                case "--seed": s.seed = int.Parse(args[++i]); break;
                case "--scene": s.firstScene = int.Parse(args[++i]); break;
                case "--device": s.device = args[++i]; break;
                case "--phone": s.phone = args[++i]; break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        return s;
    }
}

public class GameHost
{
    public readonly HostSettings settings;

    public GameHost(HostSettings settings)
    {
        // The paths, seed and device values are set before Scenes.Register, because the scene
        // builders read host.settings (BuildGame reads online, BuildOnline the server).
        this.settings = settings;
        Directory.CreateDirectory(settings.dataPath);
        Application.persistentDataPath = Path.GetFullPath(settings.dataPath);
        Application.dataPath = Path.Combine(settings.projectPath, "src");
        Application.streamingAssetsPath = Path.Combine(settings.projectPath, "StreamingAssets");
        UnityEngine.Random.seed = settings.seed;
        Android.deviceId = settings.device;
        Android.phoneNumber = settings.phone;
        Scenes.Register(this);
    }

    /// <summary>
    /// firstScene defaults to 0; this must follow the constructor, which registers the scenes.
    /// </summary>
    public void Start() { Engine.LoadScene(settings.firstScene); }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public string Run(string line)
    {
        // Empty entries are dropped, so "drag  UI/Box 3 -2" still gives drag, UI/Box, 3 and -2.
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # print nothing, so scripts can carry comments.
        if (a.Length == 0 || a[0].StartsWith("#")) return string.Empty;
        switch (a[0])
        {
            // A missing or non-numeric argument throws here; Main prints "error: " and the message
            // and reads on.
            case "frames": Frames(int.Parse(a[1])); return string.Empty;
            case "click": Target(a[1]).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); break;
            // The words after the path are joined with single spaces, so "type UI/Name a   b"
            // types "a b".
            case "type": Type(a[1], string.Join(" ", a.Skip(2))); break;
            // Any state word other than "down" releases the key or button.
            case "key": Input.Set(a[1], a[2] == "down"); break;
            case "button": Input.Set(a[1], a[2] == "down"); break;
            case "mouse": Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0); break;
            // Touch runs first so UICamera.currentTouch and lastHit already describe this object
            // when OnPress arrives; a hidden target throws before anything is sent.
            case "press": Touch(a[1], Vector2.zero); Target(a[1]).SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); break;
            // The same offset goes into the touch's delta and the OnDrag argument.
            case "drag": Touch(a[1], new Vector2(F(a[2]), F(a[3]))); Target(a[1]).SendMessage("OnDrag", new Vector2(F(a[2]), F(a[3])), SendMessageOptions.DontRequireReceiver); break;
            case "release": Touch(a[1], Vector2.zero); Target(a[1]).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); break;
            case "guiclick": GUI.Click(F(a[1]), F(a[2])); break;
            case "apppause": Engine.SendToAll("OnApplicationPause", a[1] == "on"); break;
            case "load": Engine.LoadScene(int.Parse(a[1])); break;
            case "show": return Show(a.Length > 1 ? a[1] : null);
            default: return "unknown command: " + a[0] + "\n";
        }
        return string.Empty;
    }

    public void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The object at a path; a player reaches only what is shown.</summary>
    static GameObject Target(string path, bool shown = true)
    {
        GameObject go = GameObject.Find(path);
        // && binds tighter than ||, so an inactive object fails only when shown is true.
        if (go == null || shown && !go.activeInHierarchy) throw new ArgumentException((go == null ? "no object " : "not shown: ") + path);
        return go;
    }

    /// <summary>The player types the text into the input at path and ends it.</summary>
    static void Type(string path, string text)
    {
        UIInput input = Target(path).GetComponent<UIInput>();
        if (input == null) throw new ArgumentException("no input at " + path);
        input.text = text;
        input.Submit();
    }

    static void Touch(string path, Vector2 delta)
    {
        // The touch position is the current mouse position, so a mouse command before press or
        // drag decides where it lands.
        UICamera.currentTouch = new UICamera.MouseOrTouch { delta = delta, pos = Input.mousePosition };
        UICamera.lastHit = new RaycastHit { collider = Target(path).collider };
    }

    /// <summary>The active objects under a path, with their label texts and sprite names, then the GUI labels.</summary>
    public string Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        // With a path the object may be hidden, but the recursive Show then prints nothing for it,
        // leaving only the GUI and line entries, which every call prints.
        foreach (GameObject root in path == null ? Engine.Roots : new[] { Target(path, false) })
            Show(root.transform, PathOf(root.transform), sb);
        foreach (string l in GUI.labels) sb.Append("GUI: ").Append(l).Append('\n');
        foreach (Vector3[] l in Debug.lines) sb.Append("line: ").Append(l[0]).Append(" - ").Append(l[1]).Append('\n');
        return sb.ToString();
    }

    /// <summary>
    /// Recurses up to the root, so a child Gold under UI/Top gives "UI/Top/Gold".
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        // One line per active object, e.g. UI/Top/Gold text="0"; an inactive object returns above,
        // skipping its whole subtree.
        sb.Append(path);
        if (label != null) sb.Append(" text=\"").Append(label.text).Append('"');
        if (sprite != null) sb.Append(" sprite=").Append(sprite.spriteName);
        sb.Append('\n');
        foreach (Transform c in t) Show(c, path + "/" + c.name, sb);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost host = new GameHost(HostSettings.Parse(args));
        host.Start();
        string line;
        // Reads commands until standard input ends; a failing command prints "error: " and its
        // message without stopping the loop, and the exit code is 0 once input ends.
        while ((line = Console.ReadLine()) != null)
        {
            try { Console.Write(host.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        return 0;
    }
}
