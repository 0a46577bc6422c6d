// Stand-in for the Unity engine (UnityEngine): TextAreaAttribute, a multi-line inspector text box (no inspector here).
namespace UnityEngine
{
    public class TextAreaAttribute : PropertyAttribute
    {
        public readonly int minLines, maxLines;

        public TextAreaAttribute() : this(3, 3)
        {
        }

        public TextAreaAttribute(int minLines, int maxLines)
        {
            this.minLines = minLines;
            this.maxLines = maxLines;
        }
    }
}
