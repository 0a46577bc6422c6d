// Stand-in for the Unity engine (UnityEngine): RangeAttribute, an inspector slider range (not enforced).
namespace UnityEngine
{
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
