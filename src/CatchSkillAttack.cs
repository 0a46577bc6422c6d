/*
 * On enable, picks the living, grabbable enemy nearest the player that is within catchRadius and
 * in front of it. It stores that enemy in Player.Instance.catchEnemy and starts pulling it toward
 * the player with gravity on. CatchEnemy scans LevelManger's enemy list, and CatchSkillEnemy only
 * acts when that scan returns true.
 */
using UnityEngine;

public class CatchSkillAttack : MonoBehaviour
{
    public float catchRadius;//抓取技能范围
    bool beCatchEnemy = false;
    private void OnEnable()
    {
        beCatchEnemy = false;
        // Cleared first so that a target from an earlier use is not picked up by the catchEnemy
        // check at the end of CatchEnemy when nothing is in range now.
        Player.Instance.catchEnemy = null;
        CatchSkillEnemy();
    }

    public void CatchSkillEnemy()
    {
        if (!beCatchEnemy && CatchEnemy())
        {
            Player.Instance.isGravity = true;
            Player.Instance.catchEnemy.SetAdsorption(true, Player.Instance.curTransform, true);
        }
    }

    bool CatchEnemy()
    {
        // Returns false without scanning whenever IsCanJumpAttack is true.
        if (Player.Instance.IsCanJumpAttack())
            return false;
        Enemy nearestEnemy = null;
        float nearestDis = 0;//保存之前最近的敌人的距离
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            float distance = Vector3.Distance(Player.Instance.curTransform.position, LevelManger.Instance.LevelEnemys[i].curTransform.position);
            // An angle under 90 degrees from the player's forward means the enemy is in the
            // half-space in front of the player.
            if (Mathf.Abs(distance) < catchRadius && Vector3.Angle(Player.Instance.curTransform.forward, LevelManger.Instance.LevelEnemys[i].curTransform.position - Player.Instance.curTransform.position) < 90 && LevelManger.Instance.LevelEnemys[i].GetIsCanBeGrab() && LevelManger.Instance.LevelEnemys[i].HP>0)//抓取到该敌人
            {
                if (nearestEnemy == null)//还未抓取到任何敌人
                {
                    nearestEnemy = LevelManger.Instance.LevelEnemys[i];
                    nearestDis = distance;
                }
                else//替换上一个攻击敌人
                {
                    if (Mathf.Abs(nearestDis) > Mathf.Abs(distance))
                    {
                        nearestEnemy = LevelManger.Instance.LevelEnemys[i];
                        nearestDis = distance;
                    }
                    else if (Mathf.Abs(nearestDis) == Mathf.Abs(distance)) //有多个距离相等
                    {
                        // Ties in distance go to the higher Priority; because of >=, an equal
                        // priority lets the later list entry win.
                        if (LevelManger.Instance.LevelEnemys[i].Priority >= nearestEnemy.Priority)//比较优先度
                        {
                            nearestEnemy = LevelManger.Instance.LevelEnemys[i];
                            nearestDis = distance;
                        }
                    }
                }
            }
        }
        if (nearestEnemy != null)
            Player.Instance.catchEnemy = nearestEnemy;
        if (Player.Instance.catchEnemy)
        {
            Player.Instance.catchEnemy.isGround = false;
            //执行动画抓取
            Player.Instance.catchEnemy.transform.localEulerAngles = new Vector3(Player.Instance.catchEnemy.transform.localEulerAngles.x, 180, Player.Instance.catchEnemy.transform.localEulerAngles.z);
            return true;
        }
        else
        {
            return false;
        }
    }
}
