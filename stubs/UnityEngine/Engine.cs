// Stand-in for the Unity player itself: scene registry, frame loop, lifecycle calls, messages, coroutines, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>
        /// Every frame advances time by this fixed step, 1/30 s unless changed, where Unity
        /// measures the real time each frame took.
        /// </summary>
        public static float frameTime = 1f / 30f;
        public static int frameCount;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static int pendingLevel = -1;
        static bool loading;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Builds scene <paramref name="index"/>: objects made by the builder wake together afterwards, as a loaded scene does.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            Application.loadedLevel = index;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            foreach (Behaviour b in behaviours.ToList()) Refresh(b);
        }

        /// <summary>A fresh player process: no objects, no pending work, time back at zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            doomed.Clear(); Android.answers.Clear();
            pendingLevel = -1; frameCount = 0;
            Time.Reset();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        public static void MakeAsset(GameObject template)
        {
            foreach (GameObject go in template.transform.Walk()) { go.isAsset = true; objects.Remove(go); foreach (Behaviour b in go.components.OfType<Behaviour>()) behaviours.Remove(b); }
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in objects)
                if (go.transform.parent == null && go.name == parts[0] && !go.destroyed)
                {
                    Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null && !o.destroyed).ToList(); } }

        internal static Component Add(GameObject go, Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.type) == null) Add(go, r.type, wake);
            if (c is Behaviour)
            {
                if (!go.isAsset) behaviours.Add((Behaviour)c);
                if (wake) Refresh((Behaviour)c);
            }
            return c;
        }

        internal static void ActiveChanged(GameObject root)
        {
            foreach (GameObject g in root.transform.Walk())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Refresh(b);
        }

        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable calls up to date with its active and enabled state.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (loading || b.destroyed || b.gameObject.isAsset) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
                if (b.destroyed) return;
            }
            bool on = active && b.enabled;
            if (on && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable", null); }
            else if (!on && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable", null);
                if (!active && b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
            }
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        /// <summary>Calls a message method by name, private ones too; a returned IEnumerator runs as a coroutine unless run is off.</summary>
        internal static object Call(Component c, string name, object arg, bool run = true)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return null;
            object r;
            try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            if (run && r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            return r;
        }

        internal static void Send(GameObject go, string name, object arg, SendMessageOptions options)
        {
            bool found = false;
            // Components are called even when their object is inactive, where Unity sends no
            // messages to inactive objects.
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed || Method(c.GetType(), name) == null) continue;
                found = true;
                Call(c, name, arg);
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        /// <summary>Sends a message to every live behaviour of every object (the host's app events).</summary>
        public static void SendToAll(string name, object arg)
        {
            foreach (Behaviour b in behaviours.ToList()) if (b.live && Method(b.GetType(), name) != null) Call(b, name, arg);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            owner.routines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(object w)
        {
            if (w == null || w is int) return true;
            if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).until;
            // Waiting on a WWW blocks the whole frame until the download ends, where Unity resumes
            // the coroutine on a later frame once it is done.
            if (w is WWW) { ((WWW)w).Wait(); return true; }
            if (w is Coroutine) return ((Coroutine)w).done;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object w = top.Current;
                if (w is IEnumerator) { co.stack.Push((IEnumerator)w); continue; }
                if (w is WaitForSeconds) ((WaitForSeconds)w).until = Time.time + ((WaitForSeconds)w).seconds;
                co.waiting = w;
                return;
            }
            co.done = true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb == null || mb.routines.Count == 0) continue;
                foreach (Coroutine co in mb.routines.ToList())
                    if (!co.done && (co.waiting is WaitForEndOfFrame) == endOfFrame && Ready(co.waiting)) Step(co);
                mb.routines.RemoveAll(c => c.done);
            }
        }

        /// <summary>One frame of the player: Start, physics, Update, coroutines, LateUpdate, animations, OnGUI, destroys, level loads.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(frameTime);
            Debug.lines.Clear();
            foreach (Action a in Android.answers.ToList()) { Android.answers.Remove(a); a(); }
            List<Behaviour> live = behaviours.Where(b => b.live).ToList();
            foreach (Behaviour b in live) if (!b.started && b.live) { b.started = true; Call(b, "Start", null); }
            // Physics advances once per frame by the frame's delta, not on Unity's fixed timestep,
            // which can run zero or several times in one frame.
            Physics.Step(Time.deltaTime);
            foreach (Behaviour b in live) if (b.live) Call(b, "Update", null);
            RunRoutines(false);
            foreach (Behaviour b in live) if (b.live) Call(b, "LateUpdate", null);
            GUI.BeginFrame();
            // OnGUI runs once per frame, for live behaviours that have started; Unity calls it at
            // least twice a frame, for layout and repaint, and again for each input event.
            foreach (Behaviour b in behaviours.ToList()) if (b.live && b.started) Call(b, "OnGUI", null);
            GUI.EndFrame();
            RunRoutines(true);
            Input.EndFrame();
            foreach (var d in doomed.ToList()) if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadScene(l); }
        }

        internal static void RequestLevel(int index) { pendingLevel = index; }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Behaviour) { if (((Behaviour)c).onEnabled) Call(c, "OnDisable", null); if (((Behaviour)c).awoken) Call(c, "OnDestroy", null); behaviours.Remove((Behaviour)c); if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines(); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            foreach (GameObject g in go.transform.Walk().Reverse().ToList())
            {
                foreach (Component c in g.components.ToList()) if (!(c is Transform)) DestroyNow(c);
                g.destroyed = g.transform.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>Instantiate: clones the hierarchy, copies serialized fields, remaps references into the clone.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try { copy = CloneTree(src, null, map); }
            finally { loading = wasLoading; }
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (GameObject g in copy.transform.Walk()) foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Refresh(b);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (Component c in src.components) if (!(c is Transform) && !c.destroyed) map[c] = Add(go, c.GetType(), false);
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (!f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface);
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null field of a serializable class stays null in the clone, where Unity's
            // serializer fills such a field with a fresh instance.
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList && t.IsGenericType)
            {
                IList b = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)v) b.Add(CopyValue(o, map));
                return b;
            }
            if (t.IsValueType) return v;
            object n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map);
            return n;
        }
    }
}
