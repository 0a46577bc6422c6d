// Stand-in for the Unity engine (UnityEngine): GameObject, a node of the scene holding a Transform and components; renders nothing, runs on the Host loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform tf;
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal bool act = true, isAsset, ddol;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        // An asset (or detached) object is kept out of the scene and gets no messages.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tf = new Transform();
            tf.go = this;
            comps.Add(tf);
            if (!asset)
            {
                SceneGraph.roots.Add(this);
            }
        }

        public Transform transform => tf;
        public GameObject gameObject => this;
        public bool activeSelf => act;
        public bool activeInHierarchy => InScene && ActiveChain;
        internal bool InScene => !destroyed && !tf.root.go.isAsset;

        internal bool ActiveChain
        {
            get
            {
                for (Transform t = tf; t != null; t = t.parentT)
                {
                    if (!t.go.act)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (act == value)
            {
                return;
            }
            act = value;
            SceneGraph.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tf is RectTransform))
                {
                    tf.Become(new RectTransform());
                }
                return tf;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour && activeInHierarchy)
            {
                SceneGraph.Wake((MonoBehaviour)c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var r = new List<T>();
            foreach (GameObject g in SceneGraph.Walk(this))
            {
                if (includeInactive || g.ActiveChain)
                {
                    r.AddRange(g.comps.OfType<T>());
                }
            }
            return r.ToArray();
        }

        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

        /// <summary>
        /// Components on inactive objects in the parent chain are included here, unlike Unity's
        /// GetComponentsInParent&lt;T&gt;(), which by default returns only those on active objects.
        /// </summary>
        public T[] GetComponentsInParent<T>()
        {
            var r = new List<T>();
            for (Transform t = tf; t != null; t = t.parentT)
            {
                r.AddRange(t.go.comps.OfType<T>());
            }
            return r.ToArray();
        }

        /// <summary>
        /// A name containing '/' is compared whole here, whereas Unity's GameObject.Find treats it
        /// as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => SceneGraph.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }
}
