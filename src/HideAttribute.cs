using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class HideAttribute : PropertyAttribute
{
    public HideAttribute()
    {
    }
}

/// <summary>
/// Stores a bool field name and whether the tagged field shows when that bool is true.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAttribute : PropertyAttribute
{
    public string boolName;
    public bool isShowWithTrue;

    public VisibilityWithBoolAttribute(string boolName, bool isShowWithTrue = true)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
    }
}
