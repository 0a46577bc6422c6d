using UnityEngine;

/// <summary>
/// id is not serialized, so it is set in code and not kept from the inspector.
/// </summary>
[System.Serializable]
public class QTEButtonTime
{
    [System.NonSerialized]
    public int id;
    public float StartTime;
    public float ContinueTime;
}

[System.Serializable]
public class IntFloat
{
    public int level;
    public float time;
}
