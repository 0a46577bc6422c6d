// Stand-in for the Unity engine (UnityEngine): RangeAttribute, an inspector slider range (not enforced).
namespace UnityEngine
{
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
