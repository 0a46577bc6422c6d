// Stand-in for the Unity engine (UnityEngine): Renderer, drawing nothing; it keeps its sorting order.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }
}
