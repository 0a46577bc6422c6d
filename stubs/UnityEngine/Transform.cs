// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy node with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => kids.Count;
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null)
                {
                    t = t.parentT;
                }
                return t;
            }
        }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => kids[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? w : parentT.TransformPoint(w);
        }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = parentT == null ? w : parentT.InverseTransformPoint(w);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }

        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

        /// <summary>
        /// This multiplies the scales along the parent chain and ignores rotation. Under a rotated,
        /// non-uniformly scaled parent, the scale that SetParent keeps can therefore differ from
        /// Unity's.
        /// </summary>
        internal Vector3 Lossy() => parentT == null ? ls : Vector3.Scale(parentT.Lossy(), ls);

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t.parentT)
            {
                if (t == this)
                {
                    // Parenting to itself or to a descendant is dropped silently here, where Unity
                    // also logs an error.
                    return;
                }
            }
            Vector3 wp = position, ws = Lossy();
            Quaternion wr = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = Div(ws, p == null ? Vector3.one : p.Lossy());
            }
            SceneGraph.Refresh(go);
        }

        // Moves this node under p (null: a root of the scene it was in), keeping local values.
        internal void Attach(Transform p)
        {
            bool live = go.InScene;
            if (parentT != null)
            {
                parentT.kids.Remove(this);
            }
            else
            {
                SceneGraph.roots.Remove(go);
            }
            parentT = p;
            if (p != null)
            {
                p.kids.Add(this);
            }
            else
            {
                go.isAsset = !live;
                if (live)
                {
                    SceneGraph.roots.Add(go);
                }
            }
        }

        // Replaces this transform on its GameObject by r (AddComponent<RectTransform>).
        internal void Become(Transform r)
        {
            r.go = go;
            r.lp = lp;
            r.lr = lr;
            r.ls = ls;
            r.parentT = parentT;
            r.kids.AddRange(kids);
            foreach (Transform k in kids)
            {
                k.parentT = r;
            }
            if (parentT != null)
            {
                parentT.kids[parentT.kids.IndexOf(this)] = r;
            }
            go.comps[0] = r;
            go.tf = r;
            destroyed = true;
        }

        public int GetSiblingIndex() => parentT != null ? parentT.kids.IndexOf(this) : Math.Max(0, SceneGraph.roots.IndexOf(go));

        public void SetSiblingIndex(int index)
        {
            if (parentT != null)
            {
                Move(parentT.kids, this, index);
            }
            else if (SceneGraph.roots.Contains(go))
            {
                Move(SceneGraph.roots, go, index);
            }
        }

        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>
        /// This enumerates a snapshot of the children, so reparenting children inside a foreach
        /// visits each one. Unity's enumerator reads the live child list by index, so the same loop
        /// there can skip children.
        /// </summary>
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }
}
