/*
 * Base component for creatures, holding state that other scripts read and write directly: hit
 * points, size, body center, invincibility, death, the current debuff type and ground or wall
 * contact. Fields marked NonSerialized are not kept by Unity serialization, so they start at their
 * defaults each time.
 */
using UnityEngine;

public class Biont : MonoBehaviour {

    [System.NonSerialized]
    public Transform myTF;
    [System.NonSerialized]
    public int maxHp;
    [System.NonSerialized]
    public float MyTFHeigh;
    [System.NonSerialized]
    public float myTFWidth;
    [System.NonSerialized]
    public int curHp;
    public bool isBoss;
    public AnimatorStateInfo curAnimatorStateInfo;
    protected bool isinvincible = false;
    [System.NonSerialized]
    public Vector3 bodyCenterV3;

    public Transform shadowTF;//阴影

    [System.NonSerialized]
    public bool isDead;

    [System.NonSerialized]
    public HurtType curDebuffType;

    [System.NonSerialized]
    public bool isCollideGround;
    [System.NonSerialized]
    public bool isCollideWall;

    /// <summary>
    /// Virtual so a subclass can compute the center instead of returning the stored field.
    /// </summary>
    public virtual Vector3 getbodyCenterV3()
    {
        return bodyCenterV3;
    }

    public bool getisinvincible()
    {
        return isinvincible;
    }

    public void SetShadow()
    {
        if (shadowTF == null)
        {
            return;
        }
    }
}
