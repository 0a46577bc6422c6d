// Stand-in for the Unity engine (UnityEngine): Camera, rendering nothing; screen and world points are the same here.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public bool orthographic;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position) => position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
