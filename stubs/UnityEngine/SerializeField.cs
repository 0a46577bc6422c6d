// Stand-in for the Unity engine (UnityEngine): SerializeField, marking a private field as kept in prefabs (Instantiate copies it).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
