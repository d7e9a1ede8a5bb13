// Stand-in for the Unity engine (plain stand-in; no Unity here): the host part with no public API (frame loop, lifecycle, scenes, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The caller drives the frame loop through Step: each frame runs Start, Update, due invokes,
    /// coroutines, FrameUpdate handlers and LateUpdate in that order, with no FixedUpdate, physics
    /// step or rendering as in Unity's player loop.
    /// </summary>
    public static class Host
    {
        internal class Inv
        {
            internal MonoBehaviour m;
            internal string name;
            internal MethodInfo mi;
            internal double due;
            internal float rate;
        }

        internal static List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
        internal static List<MonoBehaviour> all = new List<MonoBehaviour>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Object> doomed = new List<Object>();
        static List<KeyValuePair<Object, double>> timed = new List<KeyValuePair<Object, double>>();
        static Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly object skip = new object();
        internal static string nextScene;
        internal static int deferring, assetDepth, inFrame;

        public static bool MouseButton0Down;
        public static event Action FrameUpdate;
        public static event Action Resetting;
        public static IEnumerable<GameObject> Roots => roots.ToArray();
        public static IDictionary<string, object> Prefs => PlayerPrefs.data;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => Resources.map[path] = asset;
        public static void SetLayer(int index, string name) => LayerMask.names[name] = index;

        internal static Dictionary<string, int> Layers() => new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5
        };

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Application.LoadLevel(name);
                return;
            }
            inFrame++;
            try
            {
                foreach (var go in roots.ToArray())
                    if (!go.keep)
                        DestroyNow(go);
                Application.loadedLevelName = name;
                deferring++;
                try
                {
                    build();
                }
                finally
                {
                    deferring--;
                }
                foreach (var m in all.ToArray())
                    Refresh(m);
                Flush();
            }
            finally
            {
                inFrame--;
            }
        }

        public static void Step(float dt)
        {
            inFrame++;
            try
            {
                Time.unscaledDeltaTime = dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.t += Time.deltaTime;
                Time.ut += dt;
                Time.frameCount++;
                var snap = all.ToArray();
                foreach (var m in snap)
                    if (m.on && !m.started && !m.dead)
                    {
                        m.started = true;
                        Call(m, "Start");
                    }
                foreach (var m in snap)
                    if (m.on && m.started && !m.dead)
                        Call(m, "Update");
                foreach (var i in invokes.OrderBy(i => i.due).ToArray())
                    if (i.due <= Time.t && invokes.Contains(i))
                    {
                        if (i.rate > 0)
                            i.due += i.rate;
                        else
                            invokes.Remove(i);
                        Run(i.m, i.mi, null);
                    }
                foreach (var c in routines.ToArray())
                    if (!c.m.go.activeInHierarchy)
                        Finish(c);
                    else if (!c.done && c.frame < Time.frameCount && Time.t >= c.wake && (c.wait == null || c.wait.done))
                        Advance(c);
                foreach (Action a in FrameUpdate?.GetInvocationList() ?? new Delegate[0])
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                foreach (var m in snap)
                    if (m.on && m.started && !m.dead)
                        Call(m, "LateUpdate");
                MouseButton0Down = false;
                Flush();
                var s = nextScene;
                nextScene = null;
                if (s != null)
                    LoadScene(s);
            }
            finally
            {
                inFrame--;
            }
        }

        /// <summary>
        /// Every frame here lasts exactly 1/30 s, rather than the measured time between frames that
        /// Unity uses: Run(1) takes ceil(29.999) = 30 steps and Run(0.05) takes ceil(1.499) = 2.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30 - 0.001); n > 0; n--)
                Step(1f / 30);
        }

        public static GameObject Asset(Func<GameObject> build)
        {
            GameObject r;
            assetDepth++;
            deferring++;
            try
            {
                r = build();
            }
            finally
            {
                assetDepth--;
                deferring--;
            }
            foreach (var g in Tree(r))
            {
                g.asset = true;
                roots.Remove(g);
                all.RemoveAll(m => m.go == g);
            }
            assets.Add(r);
            return r;
        }

        public static void Reset()
        {
            foreach (var r in roots.ToArray())
                foreach (var g in Tree(r))
                {
                    g.dead = true;
                    foreach (var c in g.comps)
                        c.dead = true;
                }
            roots.Clear();
            assets.Clear();
            all.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            timed.Clear();
            scenes.Clear();
            Resources.map.Clear();
            PlayerPrefs.data.Clear();
            Time.t = Time.ut = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            MouseButton0Down = false;
            Random.rng = new System.Random(0);
            LayerMask.names = Layers();
            nextScene = null;
            Application.loadedLevelName = "";
            deferring = assetDepth = inFrame = 0;
            Resetting?.Invoke();
        }

        public static void Trigger(GameObject target, GameObject other, bool enter)
        {
            Send(target, enter ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponentInChildren<Collider>(true), true, false);
        }

        public static void Collide(GameObject target, Collision collision)
        {
            Send(target, "OnCollisionEnter", collision, true, false);
        }

        internal static List<GameObject> Tree(GameObject go, List<GameObject> l = null)
        {
            l = l ?? new List<GameObject>();
            l.Add(go);
            foreach (var k in go.tr.kids)
                Tree(k.go, l);
            return l;
        }

        internal static List<GameObject> SceneObjects()
        {
            var l = new List<GameObject>();
            foreach (var r in roots)
                foreach (var g in Tree(r))
                    if (g.activeInHierarchy)
                        l.Add(g);
            return l;
        }

        // Lifecycle: Awake once when first live, then OnEnable/OnDisable whenever "active and enabled" changes.
        internal static void Refresh(MonoBehaviour m)
        {
            var go = m.go;
            if (deferring > 0 || m.dead || m.dying || go.asset)
                return;
            if (go.activeInHierarchy && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            bool want = m.awoken && m.enabled && go.activeInHierarchy && !m.dead && !m.dying;
            if (want != m.on)
            {
                m.on = want;
                Call(m, want ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy)
                StopAll(m);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var g in Tree(go))
                foreach (var c in g.comps.ToArray())
                    if (c is MonoBehaviour m)
                        Refresh(m);
        }

        internal static void Destroy(Object o, float t)
        {
            if (o == null)
                return;
            if (t > 0)
                timed.Add(new KeyValuePair<Object, double>(o, Time.t + t));
            else if (inFrame > 0)
                doomed.Add(o);
            else
                DestroyNow(o);
        }

        static void Flush()
        {
            for (int i = 0; i < timed.Count; i++)
                if (timed[i].Value <= Time.t)
                {
                    doomed.Add(timed[i].Key);
                    timed.RemoveAt(i--);
                }
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is silently ignored here, whereas Unity also refuses it but
            // logs an error saying to destroy the GameObject instead.
            if (o == null || o is Transform)
                return;
            var go = o as GameObject;
            var comps = go != null ? Tree(go).SelectMany(g => g.comps).ToList() : new List<Component> { o as Component };
            if (comps[0] == null)
            {
                o.dead = true;
                return;
            }
            foreach (var c in comps)
                if (c is MonoBehaviour m && !m.dying)
                {
                    m.dying = true;
                    if (m.on)
                    {
                        m.on = false;
                        Call(m, "OnDisable");
                    }
                }
            foreach (var c in comps)
                if (c is MonoBehaviour m && m.awoken)
                {
                    m.awoken = false;
                    Call(m, "OnDestroy");
                }
            if (go != null)
            {
                go.tr.par?.kids.Remove(go.tr);
                roots.Remove(go);
                assets.Remove(go);
                foreach (var g in Tree(go))
                    g.dead = true;
            }
            else
                comps[0].go.comps.Remove(comps[0]);
            foreach (var c in comps)
            {
                c.dead = true;
                if (c is MonoBehaviour m)
                {
                    all.Remove(m);
                    StopAll(m);
                    invokes.RemoveAll(i => i.m == m);
                }
            }
        }

        // Messages: methods found by name on the script's own classes, public or private, with 0 or 1 parameter.
        static MethodInfo[] Methods(Type t, string name)
        {
            if (!cache.TryGetValue((t, name), out var r))
            {
                var l = new List<MethodInfo>();
                for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                    l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1));
                cache[(t, name)] = r = l.ToArray();
            }
            return r;
        }

        static MethodInfo Pick(MethodInfo[] ms, bool one)
        {
            var a = ms.FirstOrDefault(x => x.GetParameters().Length == (one ? 1 : 0));
            return a ?? ms.FirstOrDefault();
        }

        internal static void Call(MonoBehaviour m, string name)
        {
            var mi = Methods(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (mi != null)
                Run(m, mi, null);
        }

        static void Run(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try
            {
                if (mi.Invoke(m, args) is IEnumerator e && m.go.activeInHierarchy)
                    m.StartCoroutine(e);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, bool require)
        {
            bool any = false;
            foreach (var c in go.comps.ToArray())
            {
                var mi = c is MonoBehaviour m && !m.dead ? Pick(Methods(m.GetType(), name), hasArg) : null;
                if (mi == null)
                    continue;
                any = true;
                var ps = mi.GetParameters();
                object a = null;
                if (ps.Length == 1)
                {
                    var p = ps[0];
                    a = !hasArg ? (p.HasDefaultValue ? p.DefaultValue : null) : arg;
                    if (a is IConvertible && !p.ParameterType.IsInstanceOfType(a))
                        try
                        {
                            a = Convert.ChangeType(a, p.ParameterType, CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        }
                }
                Run((MonoBehaviour)c, mi, ps.Length == 0 ? null : new[] { a });
            }
            if (!any && require)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void AddInvoke(MonoBehaviour m, string name, float t, float rate)
        {
            var mi = Methods(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (mi == null)
                Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + name + " couldn't be called.");
            else
                invokes.Add(new Inv { m = m, name = name, mi = mi, due = Time.t + t, rate = rate });
        }

        // Coroutines: null waits a frame, WaitForSeconds scaled time, an IEnumerator or Coroutine until it ends.
        internal static void Advance(Coroutine c)
        {
            object y;
            try
            {
                if (!c.it.MoveNext())
                {
                    Finish(c);
                    return;
                }
                y = c.it.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            c.frame = Time.frameCount;
            // Only WaitForSeconds, Coroutine and IEnumerator are told apart here, and any other
            // yielded object resumes on the next frame like null, whereas Unity resumes
            // WaitForEndOfFrame at the end of the same frame and WaitForFixedUpdate after a
            // physics step.
            c.wake = y is WaitForSeconds w ? Time.t + w.s : 0;
            c.wait = y as Coroutine ?? (y is IEnumerator e2 ? c.m.StartCoroutine(e2) : null);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        internal static void Stop(Coroutine c) => Finish(c);

        internal static void StopAll(MonoBehaviour m)
        {
            foreach (var c in routines.ToArray())
                if (c.m == m)
                    Finish(c);
        }

        // Instantiate: a new hierarchy, then public/[SerializeField] fields copied with references into it remapped.
        internal static Object Clone(Object o, Transform parent, bool pose, Vector3 pos, Quaternion rot)
        {
            if (o == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var src = o as GameObject ?? (o as Component)?.go;
            if (src == null)
            {
                var n = o.Copy();
                n.nm = o.nm + "(Clone)";
                return n;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            deferring++;
            try
            {
                root = CloneTree(src, map);
                foreach (var p in map.ToArray())
                    if (p.Key is Component sc && !(sc is Transform))
                        CopyFields(sc, p.Value, map);
            }
            finally
            {
                deferring--;
            }
            root.nm = src.nm + "(Clone)";
            if (parent != null)
                root.tr.SetParent(parent, false);
            if (pose || parent == null)
            {
                root.tr.position = pose ? pos : src.tr.position;
                root.tr.rotation = pose ? rot : src.tr.rotation;
            }
            RefreshTree(root);
            return (Object)map[o];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.nm, s.tr is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = s.tag, layer = s.layer };
            g.self = s.self;
            g.tr.lp = s.tr.lp;
            g.tr.lr = s.tr.lr;
            g.tr.ls = s.tr.ls;
            if (s.tr is RectTransform sr)
                ((RectTransform)g.tr).sd = sr.sd;
            map[s] = g;
            map[s.tr] = g.tr;
            foreach (var c in s.comps)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    g.Attach(n);
                    map[c] = n;
                }
            foreach (var k in s.tr.kids)
                CloneTree(k.go, map).tr.SetParent(g.tr, false);
            return g;
        }

        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (var t = s.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                    {
                        var v = CopyValue(f.GetValue(s), map);
                        if (v != skip)
                            f.SetValue(d, v);
                    }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
                return v;
            if (map.TryGetValue(v, out var c))
                return c;
            if (v is Object)
                return v;
            if (v is UnityEventBase e)
            {
                var n = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                foreach (var dl in e.calls)
                    n.calls.Add(dl.Target is Object && map.TryGetValue(dl.Target, out var tg) ? Delegate.CreateDelegate(dl.GetType(), tg, dl.Method) : dl);
                return n;
            }
            if (v is Array a && a.Rank == 1)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                    r.SetValue(Elem(a.GetValue(i), map), i);
                return r;
            }
            var ty = v.GetType();
            if (ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(ty);
                foreach (var x in (IList)v)
                    l.Add(Elem(x, map));
                return l;
            }
            if (!ty.IsDefined(typeof(SerializableAttribute), false) || ty.Assembly == typeof(object).Assembly || v is Delegate)
                return skip;
            var o = ty.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(ty, true) : RuntimeHelpers.GetUninitializedObject(ty);
            // A plain [Serializable] object reached twice is copied once and shared, because it
            // goes into map before its fields are copied, whereas Unity's serializer gives each
            // field its own copy unless the field is marked [SerializeReference].
            map[v] = o;
            CopyFields(v, o, map);
            return o;
        }

        static object Elem(object x, Dictionary<object, object> map)
        {
            var v = CopyValue(x, map);
            return v == skip ? x : v;
        }
    }
}
