// Stand-in for the Unity engine (UnityEngine): Canvas, drawing nothing; it keeps its sorting settings.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }
}
