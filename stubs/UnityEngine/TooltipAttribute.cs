// Stand-in for the Unity engine (UnityEngine): TooltipAttribute, an inspector tooltip (no inspector here).
namespace UnityEngine
{
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }
}
