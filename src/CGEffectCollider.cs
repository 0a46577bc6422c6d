/*
 * A RoleSpawn effect that, after SubInit, can fly forward along its own axis at speed. If
 * isAutoDestroy is set, it deactivates itself autoDestroyDelayTime seconds later, first spawning
 * destroyEffectObj from the pool at its position. SubInit resets the deadline and speed, so each
 * reuse restarts the countdown.
 */
using UnityEngine;

/// <summary>
/// CG上的特效碰撞脚本
/// </summary>
public class CGEffectCollider : RoleSpawn
{
    protected Transform CurTransform;
    public bool isAutoDestroy = false;
    [VisibilityWithBool("isAutoDestroy")]
    public float autoDestroyDelayTime = 0f;//自动销毁延迟时间

    float autoDestroyTime = 0f;//当前的销毁时间

    public float speed = 0f;//自己飞行速度 为0则不会自动飞行
    float curSpeed = 0f;

    public GameObject destroyEffectObj;//销毁时候的碰撞

    private void Awake()
    {
        CurTransform = this.transform;
    }
    protected override void SubInit()
    {
        // Example: a delay of 2 with SubInit at time 10 gives a deadline of 12, which Update
        // checks every frame.
        autoDestroyTime = autoDestroyDelayTime + Time.time;//设置子弹存在时间
        curSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (curSpeed != 0)
            CurTransform.Translate(Vector3.forward * curSpeed * Time.deltaTime, Space.Self);
        if (isAutoDestroy && autoDestroyTime <= Time.time)
        {
            #region 添加销毁的粒子
            if (destroyEffectObj != null)
            {
                ResourcePool.Instance.Spawn(destroyEffectObj, CurTransform.position, Quaternion.identity);
            }
            #endregion
            gameObject.SetActive(false);
        }
    }
}
