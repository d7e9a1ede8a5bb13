// Stand-in for the Unity engine (plain stand-in; no Unity here): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Object, GameObject, Component, Behaviour and MonoBehaviour keep a hierarchy of objects and
    /// components in memory, and hand lifecycle work to Host. This covers destruction, cloning,
    /// activation, messages, invokes and coroutines.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal string nm = "";
        [NonSerialized] internal bool dead;

        internal Object Copy() => (Object)MemberwiseClone();

        public virtual string name
        {
            get { return nm; }
            set { nm = value; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.dead;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            // Equals compares references only, so a destroyed object does not equal null here,
            // unlike Unity, where Equals treats a destroyed object as equal to null just as ==
            // does.
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return dead ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Host.Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Host.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Host.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var go in Host.SceneObjects())
            {
                if (go is T g)
                    r.Add(g);
                foreach (var c in go.comps)
                    if (c is T t)
                        r.Add(t);
            }
            return r.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var a = FindObjectsOfType<T>();
            return a.Length > 0 ? a[0] : null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> comps = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool self = true, asset, keep;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            nm = name;
            asset = Host.assetDepth > 0;
            tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            if (!asset)
                Host.roots.Add(this);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.par == null || tr.par.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value)
                return;
            self = value;
            Host.RefreshTree(this);
        }

        public bool CompareTag(string t)
        {
            // The tag is compared as a plain string here, unlike Unity, which logs an error when
            // the tag is not defined.
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t))
            {
                if (t == typeof(RectTransform) && !(tr is RectTransform))
                    tr.ReplaceWith(new RectTransform());
                return tr;
            }
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null)
                    AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            if (c is MonoBehaviour m)
                Host.Refresh(m);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m && !asset)
                Host.all.Add(m);
        }

        internal Component GetComponent(Type t)
        {
            foreach (var c in comps)
                if (t.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in comps)
                if (c is T t)
                    r.Add(t);
            return r.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(r, includeInactive);
            return r.ToArray();
        }

        void Collect<T>(List<T> r, bool all)
        {
            if (!all && !activeInHierarchy)
                return;
            foreach (var c in comps)
                if (c is T t)
                    r.Add(t);
            foreach (var k in tr.kids)
                k.go.Collect(r, all);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (var p = tr; p != null; p = p.par)
                if (includeInactive || p.go.activeInHierarchy)
                    r.AddRange(p.go.GetComponents<T>());
            return r.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            var a = GetComponentsInParent<T>();
            return a.Length > 0 ? a[0] : default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Host.Send(this, methodName, value, value != null, options == SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Host.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Host.SceneObjects())
            {
                if (go.nm != parts[0] || (name.StartsWith("/") && go.tr.par != null))
                    continue;
                var t = go.tr;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.Find(parts[i]);
                if (t != null && t.go.activeInHierarchy)
                    return t.go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var r = new List<GameObject>();
            foreach (var go in Host.SceneObjects())
                if (go.tag == tag)
                    r.Add(go);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.tr;

        public override string name
        {
            get { return go.nm; }
            set { go.nm = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (this is MonoBehaviour m)
                    Host.Refresh(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, on, started, dying;

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m = this, it = routine };
            Host.routines.Add(c);
            Host.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host.routines.ToArray())
                if (c.m == this && c.it == routine)
                    Host.Stop(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                Host.Stop(routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m;
        internal IEnumerator it;
        internal Coroutine wait;
        internal double wake;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float s;

        public WaitForSeconds(float seconds)
        {
            s = seconds;
        }
    }
}
