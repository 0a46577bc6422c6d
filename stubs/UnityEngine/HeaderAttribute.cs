// Stand-in for the Unity engine (UnityEngine): HeaderAttribute, an inspector heading (no inspector here).
namespace UnityEngine
{
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
