// Stand-in for the Unity engine (UnityEngine): KeyCode, the keys the game reads (Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Home = 278
    }
}
