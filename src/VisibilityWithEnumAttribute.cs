using System;
using UnityEngine;

// Stores an enum field name and the value (as int) for which the tagged field shows.
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithEnumAttribute : PropertyAttribute
{
    public string enumName;
    public bool isShowWithEqual;
    public int enumValue;

    public VisibilityWithEnumAttribute(string enumName, bool isShowWithEqual, int enumValue)
    {
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumValue = enumValue;
    }
}
