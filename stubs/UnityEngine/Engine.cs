// Stand-in for the Unity engine's player loop, the part a host program drives: scenes registered as
// builders and loaded by name, the frame loop (Awake/Start, FixedUpdate steps, 2D triggers, Update,
// Invoke, coroutines, OnGUI, deferred Destroy), Instantiate with hierarchy cloning, Find, and the
// host's input, platform and device settings. Follows shared/ENGINE.md.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public void Run()
            {
                while (queue.TryDequeue(out var work))
                {
                    try { work(); }
                    catch (Exception e) { LogException(e); }
                }
            }
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> sceneNames = new List<string>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static FrameContext context = new FrameContext();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<string> report = new List<string>();
        static readonly HashSet<string> pressedKeys = new HashSet<string>();
        static List<string> guiDrawn = new List<string>(), guiDrawing = new List<string>();
        static string guiClick;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static int building;
        static double fixedTime;
        static int frameCount;

        // ---- host side ----

        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) sceneNames.Add(name);
            builders[name] = build;
        }

        /// <summary>Marks an object (and its children) as a prefab: kept out of the scene, found by nothing.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform)) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
            return go;
        }

        public static string PrefsPath { set { PlayerPrefs.Open(value); } }
        public static RuntimePlatform Platform { set { Application._platform = value; } }
        public static string DeviceId { set { SystemInfo.deviceId = value; } }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void PressKey(string key) { pressedKeys.Add(key); }
        public static void SetTouches(params Vector2[] positions) { Input.touches = positions.Select(p => new Touch { position = p }).ToArray(); }
        public static void SetAcceleration(Vector3 value) { Input._acceleration = value; }
        public static IReadOnlyList<string> GuiButtons { get { return guiDrawn; } }
        public static bool ClickGui(string text)
        {
            if (!guiDrawn.Contains(text)) return false;
            guiClick = text;
            return true;
        }
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }
        public static string Scene { get { return Application.loadedLevelName; } }

        /// <summary>What was played, opened or shown since the last call.</summary>
        public static List<string> TakeReport()
        {
            var copy = new List<string>(report);
            report.Clear();
            return copy;
        }
        internal static void Report(string line) { report.Add(line); }

        /// <summary>Sends a message to every behaviour on an object, as an animation event would.</summary>
        public static bool SendMessage(GameObject go, string method)
        {
            bool sent = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (Call(mb, method)) sent = true;
            return sent;
        }

        /// <summary>Drops every object, timer and input, as at a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Kill(go, false);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); unstarted.Clear(); destroyQueue.Clear(); overlaps.Clear();
            report.Clear(); pressedKeys.Clear(); guiDrawn.Clear(); guiDrawing.Clear(); guiClick = null;
            Input.axes.Clear(); Input.keysDown.Clear(); Input.keysUp.Clear(); Input.touches = new Touch[0];
            Input._acceleration = Vector3.zero;
            pendingScene = null; pendingOperation = null; fixedTime = 0;
            context = new FrameContext();
            Time._time = 0; Time._deltaTime = 0; Time._timeScale = 1;
            Application._loadedLevelName = "";
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / 0.02f); i < n; i++) Frame();
        }

        /// <summary>
        /// One frame of 0.02 s of real time. The host's input (a click, typed text) is handled
        /// after the frame's Start calls, as Unity's event system does in its update.
        /// </summary>
        public static void Frame(Action input = null)
        {
            const float dt = 0.02f;
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
            frameCount++;
            Input.keysUp.Clear();
            Input.keysUp.UnionWith(Input.keysDown);
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(pressedKeys);
            pressedKeys.Clear();
            context.Run();

            if (pendingScene != null) LoadPending();
            StartPending();
            try { input?.Invoke(); }
            catch (Exception e) { LogException(e); }

            float scaled = dt * Time.timeScale;
            Time._time += scaled;
            fixedTime += scaled;
            while (fixedTime >= dt - 1e-6)
            {
                fixedTime -= dt;
                Time._deltaTime = dt;
                StartPending();
                foreach (var mb in Live()) if (Running(mb)) Call(mb, "FixedUpdate");
                // Objects made during the step are started before they get trigger messages.
                StartPending();
                CheckTriggers();
            }
            Time._deltaTime = scaled;
            foreach (var mb in Live()) if (Running(mb)) Call(mb, "Update");

            foreach (var inv in invokes.ToList())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.at > Time.time + 1e-5f) continue;
                if (inv.rate >= 0) inv.at += Math.Max(inv.rate, 0.0001f); else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }

            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.startFrame == frameCount || !Ready(co)) continue;
                Advance(co);
            }

            // As in Unity, a click's event pass is followed by a repaint pass: the host sees what the last one drew.
            for (int pass = guiClick != null ? 0 : 1; pass < 2; pass++)
            {
                guiDrawing = new List<string>();
                foreach (var mb in Live()) if (Running(mb)) Call(mb, "OnGUI");
                guiClick = null;
            }
            guiDrawn = guiDrawing;

            var due = destroyQueue.Where(d => d.Value <= Time.time + 1e-5f).ToList();
            foreach (var d in due)
            {
                destroyQueue.Remove(d);
                if (d.Key is GameObject go) Kill(go, true);
                else if (d.Key is Component c && !c.destroyed)
                {
                    if (c is MonoBehaviour mb && mb.awoken && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        public static void Quit()
        {
            foreach (var mb in Live()) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- engine side ----

        /// <summary>Calls Start on the awoken behaviours that are enabled and active and not started yet.</summary>
        static void StartPending()
        {
            foreach (var mb in unstarted.ToList())
            {
                if (mb.destroyed) { unstarted.Remove(mb); continue; }
                if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                unstarted.Remove(mb);
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            unstarted.Add(mb);
            Call(mb, "Awake");
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToList()) foreach (var d in Tree(c)) yield return d;
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Running(MonoBehaviour mb)
        {
            return mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue(type, out var table)) methods[type] = table = new Dictionary<string, MethodInfo>();
            if (table.TryGetValue(name, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return table[name] = m;
        }

        static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            // As in Unity, an exception in a script is logged and the game goes on.
            try { m.Invoke(mb, ps.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        static void LogException(Exception e)
        {
            Debug.LogError(e);
            Report("error " + e.GetType().Name + ": " + e.Message);
        }

        internal static void ComponentAdded(Component c)
        {
            if (building == 0 && c is MonoBehaviour mb && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Awaken(GameObject go)
        {
            if (go.isPrefab || go.destroyed || !go.activeInHierarchy) return;
            go.awoken = true;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken && !mb.destroyed) Wake(mb);
            }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void Activated(GameObject go) { if (building == 0) Awaken(go); }

        internal static void Deactivated(GameObject go)
        {
            foreach (var t in Tree(go.transform))
                if (t.gameObject == go || t.gameObject.activeSelf)
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Call(mb, "OnDisable");
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (delay <= 0) obj.destroyPending = true;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void Kill(GameObject go, bool notify)
        {
            if (go.destroyed) return;
            if (notify && go.activeInHierarchy) Deactivated(go);
            foreach (var t in Tree(go.transform))
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParent(null);
        }

        internal static AsyncOperation RequestScene(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        static void LoadPending()
        {
            string name = sceneNames.First(n => string.Equals(n, pendingScene, StringComparison.OrdinalIgnoreCase));
            var operation = pendingOperation;
            pendingScene = null;
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Kill(go, true);
            overlaps.Clear();
            var kept = objects.Where(o => !o.destroyed).ToList();
            Application._loadedLevelName = name;
            building++;
            try { builders[name](); }
            finally { building--; }
            foreach (var go in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList()) Awaken(go);
            foreach (var go in kept)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    Call(mb, "OnLevelWasLoaded", sceneNames.IndexOf(name));
            operation.done = true;
        }

        internal static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match) return go;
            }
            return null;
        }

        internal static GameObject[] FindWithTag(string tag)
        {
            return objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal static Camera MainCamera()
        {
            var cams = objects.Where(o => !o.destroyed && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null).ToList();
            return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
        }

        internal static bool GuiButton(string text)
        {
            guiDrawing.Add(text);
            if (guiClick != text) return false;
            guiClick = null;
            return true;
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, rate = rate });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine, startFrame = frameCount };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case WaitForSeconds _: return Time.time + 1e-5f >= co.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
            co.waitingOn = co.routine.Current;
            if (co.waitingOn is WaitForSeconds w) co.until = Time.time + w.seconds;
        }

        // ---- triggers ----

        static void CheckTriggers()
        {
            var cols = objects.Where(o => !o.destroyed && !o.destroyPending && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (Overlap(cols[i], cols[j])) now.Add((cols[i], cols[j]));
            foreach (var pair in now)
            {
                if (overlaps.Contains(pair) || overlaps.Contains((pair.Item2, pair.Item1))) continue;
                var (a, b) = pair;
                if (a.gameObject.destroyPending || b.gameObject.destroyPending || !a.enabled || !b.enabled) continue;
                foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (mb.enabled) Call(mb, "OnTriggerEnter2D", b);
                if (a.gameObject.destroyPending || b.gameObject.destroyPending) continue;
                foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (mb.enabled) Call(mb, "OnTriggerEnter2D", a);
            }
            overlaps = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ha = HalfSize(a), hb = HalfSize(b);
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        static Vector2 HalfSize(Collider2D c)
        {
            float sx = 1, sy = 1;
            for (var t = c.transform; t != null; t = t.parent) { sx *= Math.Abs(t.localScale.x); sy *= Math.Abs(t.localScale.y); }
            var q = c.transform.rotation;
            double angle = Math.Abs(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI) % 180;
            bool quarter = angle > 45 && angle < 135;
            float w = c.size.x * sx / 2, h = c.size.y * sy / 2;
            return quarter ? new Vector2(h, w) : new Vector2(w, h);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(null);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (building == 0) Awaken(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst.activeSelfFlag = src.activeSelfFlag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = dst;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform);
            return dst;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Events.UnityEvent e)
            {
                // Listeners on objects inside the cloned hierarchy are bound to their copies.
                var copy = new Events.UnityEvent();
                foreach (var l in e.listeners)
                    copy.AddListener(l.Target is Object t && map.TryGetValue(t, out var mapped)
                        ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), mapped, l.Method) : l);
                return copy;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
