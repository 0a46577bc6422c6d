// Stand-in for the Unity engine (UnityEngine): the scene kept in memory (roots, live scripts, pending destroys) and the activation rules that send Awake/OnEnable/OnDisable/OnDestroy.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SceneGraph
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static bool inFrame, quiet;

        internal static List<GameObject> Walk(GameObject g)
        {
            var r = new List<GameObject>();
            Add(g, r);
            return r;
        }

        static void Add(GameObject g, List<GameObject> r)
        {
            r.Add(g);
            foreach (Transform k in g.tf.kids.ToArray())
            {
                Add(k.go, r);
            }
        }

        // Every live object, depth first in hierarchy order.
        internal static List<GameObject> All()
        {
            var r = new List<GameObject>();
            foreach (GameObject g in roots.ToArray())
            {
                Add(g, r);
            }
            return r;
        }

        internal static void Refresh(GameObject g)
        {
            foreach (GameObject x in Walk(g))
            {
                foreach (Component c in x.comps.ToArray())
                {
                    if (c is Animator && !x.activeInHierarchy)
                    {
                        ((Animator)c).Rewind();
                    }
                    var m = c as MonoBehaviour;
                    if ((object)m == null || m.go != x || m.destroyed)
                    {
                        continue;
                    }
                    if (x.activeInHierarchy)
                    {
                        Wake(m);
                    }
                    else
                    {
                        m.StopAllCoroutines();
                        Sleep(m);
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.registered)
            {
                m.registered = true;
                live.Add(m);
            }
            if (!m.awoken)
            {
                m.awoken = true;
                Messages.Send(m, "Awake");
            }
            if (!m.running && m.enabled && !m.destroyed && m.go.activeInHierarchy)
            {
                m.running = true;
                Messages.Send(m, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour m)
        {
            if (m.running)
            {
                m.running = false;
                Messages.Send(m, "OnDisable");
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour m)
        {
            if (!m.go.activeInHierarchy)
            {
                return;
            }
            if (m.enabled)
            {
                Wake(m);
            }
            else
            {
                Sleep(m);
            }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o == null)
            {
                return;
            }
            // Outside a frame a zero-delay Destroy runs at once here, whereas Unity always defers
            // Destroy to the end of the current frame.
            if (!inFrame && t <= 0f)
            {
                DestroyNow(o);
            }
            else
            {
                doomed.Add(new KeyValuePair<Object, double>(o, Time.now + t));
            }
        }

        // Runs the destroys that are due (end of frame).
        internal static void Flush()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                double now = Time.now + 1e-6;
                List<KeyValuePair<Object, double>> due = doomed.FindAll(d => d.Value <= now);
                if (due.Count == 0)
                {
                    return;
                }
                doomed.RemoveAll(d => d.Value <= now);
                foreach (KeyValuePair<Object, double> d in due)
                {
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is silently ignored here; Unity refuses it and logs an error.
            if (o == null || o is Transform)
            {
                return;
            }
            var g = o as GameObject;
            var c = o as Component;
            if (g == null && c == null)
            {
                o.destroyed = true;
                return;
            }
            List<GameObject> all = g != null ? Walk(g) : new List<GameObject>();
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject x in all)
            {
                foreach (Component k in x.comps)
                {
                    if (k is MonoBehaviour)
                    {
                        scripts.Add((MonoBehaviour)k);
                    }
                }
            }
            if (c is MonoBehaviour)
            {
                scripts.Add((MonoBehaviour)c);
            }
            foreach (MonoBehaviour m in scripts)
            {
                m.StopAllCoroutines();
                Sleep(m);
            }
            foreach (MonoBehaviour m in scripts)
            {
                if (m.awoken)
                {
                    m.awoken = false;
                    Messages.Send(m, "OnDestroy");
                }
            }
            if (c != null)
            {
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else
            {
                if (g.tf.parentT != null)
                {
                    g.tf.parentT.kids.Remove(g.tf);
                }
                else
                {
                    roots.Remove(g);
                }
                foreach (GameObject x in all)
                {
                    x.destroyed = true;
                    foreach (Component k in x.comps)
                    {
                        k.destroyed = true;
                    }
                }
            }
            live.RemoveAll(m => m.destroyed);
        }

        internal static void Clear()
        {
            quiet = true;
            try
            {
                foreach (GameObject g in roots.ToArray())
                {
                    DestroyNow(g);
                }
            }
            finally
            {
                quiet = false;
            }
            roots.Clear();
            live.Clear();
            doomed.Clear();
            inFrame = false;
        }
    }
}
