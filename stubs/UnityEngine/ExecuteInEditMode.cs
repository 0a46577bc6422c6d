// Stand-in for the Unity engine (UnityEngine): ExecuteInEditMode, running a script in the editor (no editor here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
