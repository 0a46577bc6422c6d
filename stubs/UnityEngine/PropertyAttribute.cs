// Stand-in for the Unity engine (UnityEngine): PropertyAttribute, the base of inspector field attributes (no inspector here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
