// Stand-in for Unity's Time, Input, Screen, Application, Debug, GUI/GUILayout, yield instructions and attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }

    public sealed class WaitForSeconds { internal float seconds, until; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame { }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static void Reset() { timeScale = 1; deltaTime = time = realtimeSinceStartup = 0; }
        internal static void Advance(float dt)
        {
            // Real time here advances only by the steps the host feeds, not by the wall clock as
            // Unity's does.
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None, Space, R, W, Escape, Return }

    /// <summary>Fed by the host: keys, named buttons and the mouse.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Vector3 mousePosition;
        public static void Set(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, while Unity reports the actual display.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class Application
    {
        public static string persistentDataPath = ".", streamingAssetsPath = ".", dataPath = ".";
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
    }

    public static class Debug
    {
        public static Action<string> output = Console.WriteLine;
        public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { output("Warning: " + message); }
        public static void LogError(object message) { output("Error: " + message); }
        public static void LogException(Exception e) { output("Exception: " + e); }
        /// <summary>The lines drawn this frame (start, end).</summary>
        public static readonly List<Vector3[]> lines = new List<Vector3[]>();
        /// <summary>
        /// The line is only recorded and its color is ignored, whereas Unity draws it in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color)) { lines.Add(new[] { start, end }); }
    }

    /// <summary>Immediate-mode GUI: labels drawn each frame are recorded; a host click presses the button under it.</summary>
    public static class GUI
    {
        public static List<string> labels = new List<string>(), drawing = new List<string>();
        static Vector2? click;
        public static void Click(float x, float y) { click = new Vector2(x, y); }
        internal static void BeginFrame() { drawing = new List<string>(); }
        internal static void EndFrame() { labels = drawing; click = null; }
        public static void Label(Rect position, string text) { drawing.Add(text); }
        public static bool Button(Rect position, string text)
        {
            drawing.Add("[" + text + "]");
            if (click == null || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.drawing.Add(text); }
    }
}
