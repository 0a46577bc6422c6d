using UnityEngine;

/// <summary>
/// An object spawned by an attack (hit box, effect): told its owner, target, hit point and special attack on each spawn.
/// </summary>
public class RoleSpawn : MonoBehaviour
{
    protected RoleBase owner;
    protected RoleBase target;
    protected AnimaPoint damagePoint;
    protected SpecialAttack specialAttack;

    public void SetInit(RoleBase owner, RoleBase target, AnimaPoint damagePoint, SpecialAttack specialAttack)
    {
        this.owner = owner;
        this.target = target;
        this.damagePoint = damagePoint;
        this.specialAttack = specialAttack;
        SubInit();
    }

    protected virtual void SubInit()
    {
    }
}
