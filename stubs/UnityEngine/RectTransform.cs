// Stand-in for the Unity engine (UnityEngine): RectTransform, a UI Transform whose anchored position is its local position here.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
    }
}
