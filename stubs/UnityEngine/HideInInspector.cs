// Stand-in for the Unity engine (UnityEngine): HideInInspector, hiding a field from the inspector (no inspector here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
