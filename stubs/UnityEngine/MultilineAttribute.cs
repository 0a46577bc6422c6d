// Stand-in for the Unity engine (UnityEngine): MultilineAttribute, a multi-line inspector string (no inspector here).
namespace UnityEngine
{
    public sealed class MultilineAttribute : PropertyAttribute
    {
        public readonly int lines;

        public MultilineAttribute() : this(3)
        {
        }

        public MultilineAttribute(int lines)
        {
            this.lines = lines;
        }
    }
}
