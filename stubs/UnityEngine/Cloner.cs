// Stand-in for the Unity engine (UnityEngine): Instantiate's copy of a GameObject hierarchy with its components and serialized fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (src == null)
            {
                Object a = original.CloneAsset();
                a.name = original.name + "(Clone)";
                return a;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var originals = new List<Component>();
            GameObject root = Copy(src, map, originals);
            foreach (Component c in originals)
            {
                Serial.CopyFields(c, map[c], map, 0);
            }
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.tf.Attach(parent);
            }
            else
            {
                root.isAsset = false;
                SceneGraph.roots.Add(root);
            }
            if (place)
            {
                root.tf.position = position;
                root.tf.rotation = rotation;
            }
            SceneGraph.Refresh(root);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<Component> originals)
        {
            var g = new GameObject(src.name, true) { act = src.act, layer = src.layer };
            if (src.tf is RectTransform)
            {
                g.AddComponent<RectTransform>();
            }
            map[src] = g;
            map[src.tf] = g.tf;
            originals.Add(src.tf);
            foreach (Component c in src.comps)
            {
                if (c is Transform)
                {
                    continue;
                }
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
                originals.Add(c);
            }
            foreach (Transform k in src.tf.kids)
            {
                Copy(k.go, map, originals).tf.Attach(g.tf);
            }
            return g;
        }
    }
}
