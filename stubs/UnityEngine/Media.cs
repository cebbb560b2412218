// Stand-in for Unity's Animation, audio, camera, renderers, TextAsset, AssetBundle and WWW (art and sound are blank).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name { get { return clip.name; } }
        public float time, speed = 1;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 1; } set { time = value * clip.length; } }
    }

    /// <summary>Named clips of a length: playing advances their time and sends their events; a Once clip stops at its end.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        [NonSerialized] Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states == null) states = clips.Concat(new[] { clip }).Where(c => c != null).GroupBy(c => c.name)
                    .ToDictionary(g => g.Key, g => new AnimationState { clip = g.First(), wrapMode = g.First().wrapMode });
                return states;
            }
        }
        /// <summary>
        /// newName is ignored and the clip is found under its own name, where Unity registers it
        /// under newName.
        /// </summary>
        public void AddClip(AnimationClip c, string newName) { clips = clips.Concat(new[] { c }).ToArray(); states = null; }
        public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
        public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
        public bool isPlaying { get { return States.Values.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in States.Values) if (o != s) o.enabled = false;
            if (!s.enabled) { s.time = s.speed < 0 ? s.length : 0; s.enabled = true; }
            return true;
        }
        public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in States.Values) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }

        void Start() { if (playAutomatically && clip != null) Play(clip.name); }

        /// <summary>
        /// Time advances and events fire in this behaviour's own LateUpdate, where Unity samples
        /// animations between Update and LateUpdate.
        /// </summary>
        void LateUpdate()
        {
            foreach (AnimationState s in States.Values.Where(x => x.enabled).ToList())
            {
                float before = s.time;
                s.time += Time.deltaTime * s.speed;
                foreach (AnimationEvent e in s.clip.events)
                    if ((s.speed >= 0 && e.time > before && e.time <= s.time) || (s.speed < 0 && e.time < before && e.time >= s.time))
                        gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                // PingPong is not handled and ends like Once, where Unity plays the clip back and
                // forth.
                if (mode == WrapMode.Loop && s.length > 0) s.time = ((s.time % s.length) + s.length) % s.length;
                else if (mode != WrapMode.ClampForever && (s.time > s.length || s.time < 0)) { s.enabled = false; s.time = Mathf.Clamp(s.time, 0, s.length); }
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Silent: it keeps what it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public static List<string> played = new List<string>();
        /// <summary>
        /// isPlaying stays true until Stop or Pause, because no time passes on the clip; in Unity
        /// it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (clip != null) played.Add(clip.name); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { if (c != null) played.Add(c.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5, fieldOfView = 60;
        /// <summary>
        /// When no camera is tagged MainCamera this falls back to any camera, enabled or not, where
        /// Unity returns null.
        /// </summary>
        public static Camera main { get { return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.tag == "MainCamera") ?? Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>A ray from the camera through a screen pixel (origin at the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), r * Vector3.forward);
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            // The perspective ray starts at the camera position, where Unity starts it on the near
            // clip plane.
            return new Ray(transform.position, r * new Vector3(nx * h * aspect, ny * h, 1));
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string property, Color c) { colors[property] = c; }
        /// <summary>
        /// The property name is ignored and mainTexture is always replaced, where Unity sets the
        /// named property.
        /// </summary>
        public void SetTexture(string property, Texture t) { mainTexture = t; }
        public void SetTextureOffset(string property, Vector2 offset) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 p) { positions[index] = p; }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true, enabled = true;
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
        public static TextAsset FromFile(string path) { return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path)); }
    }

    /// <summary>A bundle is a folder, or a file that zips one: each TextAsset is a file named after it (any extension).</summary>
    public class AssetBundle : Object
    {
        readonly string path;
        public AssetBundle(string path) { this.path = path; }
        /// <summary>
        /// Only TextAssets come out of a bundle, where Unity's Load returns whatever asset type is
        /// stored.
        /// </summary>
        public Object Load(string name)
        {
            if (File.Exists(path))
                using (ZipArchive zip = ZipFile.OpenRead(path))
                {
                    ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.Name) == name);
                    if (entry == null) return null;
                    using (Stream s = entry.Open()) using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); return new TextAsset(name, m.ToArray()); }
                }
            string file = Directory.GetFiles(path).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
            return file == null ? null : TextAsset.FromFile(file);
        }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    /// <summary>HTTP through HttpClient; a local path opens a bundle.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        System.Threading.Tasks.Task<HttpResponseMessage> request;
        public string text = string.Empty, error;
        public AssetBundle assetBundle;
        /// <summary>
        /// This becomes true only when Wait runs, so polling it never shows an HTTP download
        /// finishing, unlike Unity.
        /// </summary>
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://")) request = http.GetAsync(url);
            else Wait();
        }

        internal void Wait()
        {
            if (isDone) return;
            isDone = true;
            try
            {
                if (request == null)
                {
                    string path = url.StartsWith("file://") ? url.Substring(7) : url;
                    if (Directory.Exists(path) || path.EndsWith(".unity3d") && File.Exists(path)) assetBundle = new AssetBundle(path);
                    else if (File.Exists(path)) text = File.ReadAllText(path);
                    else error = "Couldn't open file " + path;
                    return;
                }
                HttpResponseMessage r = request.Result;
                text = r.Content.ReadAsStringAsync().Result;
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
