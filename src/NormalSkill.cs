using UnityEngine;

/// <summary>
/// A skill effect object, shown while its skill plays.
/// </summary>
public class NormalSkill : MonoBehaviour
{
}
