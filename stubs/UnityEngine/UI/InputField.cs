// Stand-in for the Unity engine (UnityEngine.UI): InputField, keeping its text.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
