using UnityEngine;

public class CatchSkillAttack : MonoBehaviour
{
    public float catchRadius;//抓取技能范围
    bool beCatchEnemy = false;
    private void OnEnable()
    {
        beCatchEnemy = false;
        // The previous grab target is cleared first, so a failed search leaves no stale enemy.
        Player.Instance.catchEnemy = null;
        CatchSkillEnemy();
    }

    public void CatchSkillEnemy()
    {
        // beCatchEnemy is only ever set to false, so every enable tries a grab.
        if (!beCatchEnemy && CatchEnemy())
        {
            Player.Instance.isGravity = true;
            Player.Instance.catchEnemy.SetAdsorption(true, Player.Instance.curTransform, true);
        }
    }

    /// <summary>
    /// Picks the nearest live, grabbable enemy within catchRadius and in front of the player, at
    /// under 90 degrees from forward. When distances are exactly equal, the later enemy with equal
    /// or higher Priority wins. Returns false while a jump attack is possible.
    /// </summary>
    bool CatchEnemy()
    {
        if (Player.Instance.IsCanJumpAttack())
            return false;
        Enemy tempEnemy = null;
        float tempDis = 0;//保存之前最近的敌人的距离
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            float tempV3 = Vector3.Distance(Player.Instance.curTransform.position, LevelManger.Instance.LevelEnemys[i].curTransform.position);
            // Vector3.Distance is never negative, so the Abs calls change nothing.
            if (Mathf.Abs(tempV3) < catchRadius && Vector3.Angle(Player.Instance.curTransform.forward, LevelManger.Instance.LevelEnemys[i].curTransform.position - Player.Instance.curTransform.position) < 90 && LevelManger.Instance.LevelEnemys[i].GetIsCanBeGrab() && LevelManger.Instance.LevelEnemys[i].HP>0)//抓取到该敌人
            {
                if (tempEnemy == null)//还未抓取到任何敌人
                {
                    tempEnemy = LevelManger.Instance.LevelEnemys[i];
                    tempDis = tempV3;
                }
                else//替换上一个攻击敌人
                {
                    if (Mathf.Abs(tempDis) > Mathf.Abs(tempV3))
                    {
                        tempEnemy = LevelManger.Instance.LevelEnemys[i];
                        tempDis = tempV3;
                    }
                    else if (Mathf.Abs(tempDis) == Mathf.Abs(tempV3)) //有多个距离相等
                    {
                        if (LevelManger.Instance.LevelEnemys[i].Priority >= tempEnemy.Priority)//比较优先度
                        {
                            tempEnemy = LevelManger.Instance.LevelEnemys[i];
                            tempDis = tempV3;
                        }
                    }
                }
            }
        }
        if (tempEnemy != null)
            Player.Instance.catchEnemy = tempEnemy;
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
