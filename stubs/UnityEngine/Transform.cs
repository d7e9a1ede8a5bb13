// Stand-in for the Unity engine (plain stand-in; no Unity here): Transform and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Vector3 lp, ls = Vector3.one;
        [NonSerialized] internal Quaternion lr = Quaternion.identity;
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// lossyScale is internal in this stub, while Unity exposes it as a public read-only
        /// property.
        /// </summary>
        internal Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent
        {
            get { return par; }
            set { SetParent(value); }
        }

        public Transform root => par == null ? this : par.root;
        public int childCount => kids.Count;

        public Transform GetChild(int index)
        {
            return kids[index];
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = lr * Vector3.Scale(ls, p) + lp;
            return par == null ? p : par.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null)
                p = par.InverseTransformPoint(p);
            var v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }

        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.kids.Find(k => k.go.nm == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public int GetSiblingIndex()
        {
            return par != null ? par.kids.IndexOf(this) : Host.roots.IndexOf(go);
        }

        public void SetSiblingIndex(int index)
        {
            if (par != null)
            {
                par.kids.Remove(this);
                par.kids.Insert(Math.Clamp(index, 0, par.kids.Count), this);
            }
            else if (Host.roots.Remove(go))
                Host.roots.Insert(Math.Clamp(index, 0, Host.roots.Count), go);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == par)
                return;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, wl = lossyScale;
            Quaternion wr = rotation;
            if (par != null)
                par.kids.Remove(this);
            else
                Host.roots.Remove(go);
            par = p;
            if (p != null)
                p.kids.Add(this);
            else if (!go.asset)
                Host.roots.Add(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var s = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(wl.x / s.x, wl.y / s.y, wl.z / s.z);
            }
            if (was != go.activeInHierarchy)
                Host.RefreshTree(go);
        }

        internal void ReplaceWith(Transform t)
        {
            t.go = go;
            t.lp = lp;
            t.lr = lr;
            t.ls = ls;
            t.par = par;
            t.kids = kids;
            foreach (var k in kids)
                k.par = t;
            if (par != null)
                par.kids[par.kids.IndexOf(this)] = t;
            go.comps[0] = t;
            go.tr = t;
            dead = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        [NonSerialized] internal Vector2 sd = new Vector2(100, 100);

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return sd; }
            set { sd = value; }
        }

        /// <summary>
        /// This reads and writes localPosition directly and ignores anchors and pivot. In Unity,
        /// anchoredPosition is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return lp; }
            set { lp = new Vector3(value.x, value.y, lp.z); }
        }
    }
}
