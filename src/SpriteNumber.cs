/*
 * Collects one Image per child in Awake and holds an integer set through setNumber. Update copies
 * that integer into shownNumber whenever the two differ and images exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteNumber : MonoBehaviour
{

    public bool beCell;
    public bool beShowZero;

    enum NumSpriteEnum
    {
        Yellow,//0
        Red,//1
        White,//2
        Green,//3
        CoinsNum,//4
        RMBNum,//5
        LevelNum,//6
        LvNum,//7
        HurtNum,//8
        PowerNum,//9
        RMB_YellowNum, // 10
        HeartNum, // 11
        BossHp, // 12
        WaveNum, // 13
        HitNum, // 14
        TargetNum,// 15
        ChapterNum, // 16
        RMB_Blue, // 17
    }

    Image[] NumImage;
    int number;
    /// <summary>
    /// Starts at -1, so a component with children records the default number 0 on its first Update.
    /// </summary>
    int shownNumber = -1;



    void Awake()
    {
        int childCount = transform.childCount;
        // With no children NumImage stays null, and Update's null check then skips all work.
        if(childCount != 0)
        {
            NumImage = new Image[childCount];
        }
        for (int i = 0; i < childCount; i++)
        {
            NumImage[i] = transform.GetChild(i).GetComponent<Image>();
        }
    }

    void Update()
    {
        if(NumImage != null && shownNumber != number)
        {
            shownNumber = number;
        }
    }

    public void setNumber(int num)
    {
        number = num;
    }

}

/// <summary>
/// 动画路径
/// </summary>
public class AnimationPath : MonoBehaviour
{
}
