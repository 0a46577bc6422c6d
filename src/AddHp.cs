/*
 * Each enable calls AddHp on the parent RoleBase found in Awake, passing addHp (0 to 1).
 */
using UnityEngine;

public class AddHp : MonoBehaviour {
    RoleBase parent;
    [Range(0f,1f)]
    public float addHp;
    private void Awake()
    {
        parent = GetComponentInParent<RoleBase>();
    }
    private void OnEnable()//播放粒子的时候才回血
    {
        parent.AddHp(addHp);
    }
}
