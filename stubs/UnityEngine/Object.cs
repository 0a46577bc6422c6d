// Stand-in for the Unity engine (UnityEngine): Object, the base of engine objects, with Unity's null rules for destroyed objects, Instantiate and Destroy; renders nothing, runs on the Host loop.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal int id;
        string objName = "";

        public Object()
        {
            id = ++lastId;
        }

        public virtual string name { get => objName; set => objName = value; }


        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;

        public override int GetHashCode() => id;

        internal Object CloneAsset()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++lastId;
            return o;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o == null);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);

        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        public static void Destroy(Object obj) => SceneGraph.Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => SceneGraph.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            // For a child object this marks its root instead, while Unity's DontDestroyOnLoad only
            // works on root objects and warns for a child.
            GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (g != null)
            {
                g.transform.root.gameObject.ddol = true;
            }
        }
    }
}
