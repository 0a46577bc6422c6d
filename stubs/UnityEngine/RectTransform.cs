// Stand-in for the Unity engine (UnityEngine): RectTransform, a UI Transform whose anchored position is its local position here.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal RectTransform()
        {
        }

        public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
    }
}
