// Stand-in for the Unity engine (UnityEngine): AudioClip, a blank sound asset one second long.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float len = 1f;

        public float length => len;
    }
}
