/*
 * On the first entry of an object on the player or pet layer, asks the game panel to show the
 * tutorial step in triggerTeachEnum and then destroys its own GameObject so the step shows once.
 * Check exists only in editor builds and logs an error when the object is not on the shield layer.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Player进入屏障时，出来教学（只做1次）
/// 注意：
/// 类需依附于Shield层级的物体上，BoxCollider设为IsTrigger
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TriggerTeach : MonoBehaviour {

    public TriggerTeachEnum triggerTeachEnum;

    void Awake()
    {
    }

    //建议使用体积小一点的BoxCollider
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer
            || other.gameObject.layer == ConstData.PetLayer)
        {
            UIManager.mInstance.panelGame.SetTeach(triggerTeachEnum);

            // Removing the object removes the trigger collider with it, so no later entry can
            // repeat the step.
            Destroy(gameObject);
        }
    }

    [Conditional("UNITY_EDITOR")]
    void Check()
    {
        if (gameObject.layer != ConstData.ShieldLayer)
        {
            UnityEngine.Debug.LogError(name + "的layer层级设为Shield层");
        }
    }
}
