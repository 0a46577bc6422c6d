/*
 * An empty component that runs in edit mode; its Awake does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetEnemyCreate : MonoBehaviour
{
    private void Awake()
    {
    }
}
