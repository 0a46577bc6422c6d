using UnityEngine;

/// <summary>
/// id is not serialized, so the inspector does not keep it.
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
