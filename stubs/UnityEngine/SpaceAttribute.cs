// Stand-in for the Unity engine (UnityEngine): SpaceAttribute, inspector spacing (no inspector here).
namespace UnityEngine
{
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute() : this(8f)
        {
        }

        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }
}
