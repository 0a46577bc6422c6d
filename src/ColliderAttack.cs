/*
 * When enabled, fires an attack. Pooled copies of attackCollidersIns are spawned at the owner
 * RoleBase, and the attackColliders are switched on in place and attached to the role. Every one
 * of them receives SetInit with the owner, target, damagePoint and specialAttack.
 */
using UnityEngine;
using DG.Tweening;

public class ColliderAttack : MonoBehaviour
{
    public GameObject[] attackColliders;
    public GameObject[] attackCollidersIns;//不克隆方式产生的
    public SelfType selfType;
    public AnimaPoint damagePoint;
    public SpecialAttack specialAttack;

    LayerMask attackTargetLayerMask;
    float attack;

    protected RoleBase roleBase;
    protected RoleBase target;

    private void Awake()
    {
        roleBase = GetComponentInParent<RoleBase>();
        // The hit entry is looked up once here from its type, before any enable uses damagePoint.
        damagePoint.hitAC = DataManager.Instance.GetHitAc(damagePoint.hitACType);
    }

    void OnEnable()
    {
        // The target comes from an Enemy owner; for any other owner it is null.
        Enemy owner = GetComponentInParent<Enemy>();
        if (owner != null)
            target = owner.target;
        else target = null;
        ColliderCreat();
    }
    /// <summary>
    /// 产生碰撞体
    /// </summary>
    void ColliderCreat()//产生碰撞体
    {
        for (int i = 0; i < attackCollidersIns.Length; i++)
        {
            GameObject spawned = ResourcePool.Instance.Spawn(attackCollidersIns[i], roleBase.curTransform.position, Quaternion.identity).gameObject;
            spawned.GetComponent<RoleSpawn>().SetInit(roleBase, target, damagePoint, specialAttack);
        }

        for (int i = 0; i < attackColliders.Length; i++)
        {
            attackColliders[i].gameObject.SetActive(true);
            attackColliders[i].gameObject.GetComponent<RoleSpawn>().SetInit(roleBase, target, damagePoint, specialAttack);

            roleBase.SetObjInRole(attackColliders[i]);//设置碰撞体
        }
    }
}
