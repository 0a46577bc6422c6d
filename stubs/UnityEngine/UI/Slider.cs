// Stand-in for the Unity engine (UnityEngine.UI): Slider, keeping its value and range.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float value, minValue, maxValue = 1f;
    }
}
