// Stand-in for the Unity engine (UnityEngine): Canvas, drawing nothing; it keeps its sorting order.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
