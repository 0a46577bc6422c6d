// Stand-in for the Unity engine (UnityEngine): DisallowMultipleComponent, allowing one such component per object (not enforced).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
