/*
 * Pooled tip popup: Init attaches it to father at a fixed local offset, resets its life and picks
 * its sprite; Update counts the life down and deactivates the popup when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiTips : MonoBehaviour
{
    public Image imageShow;
    public Sprite[] spUpTips;

    public float life;
    private float curLife;
    private Transform myTf;
    void Awake()
    {
        myTf = transform;
    }
    public void Init(Transform father, int kind)
    {
        curLife = life;
        myTf.SetParent(father);
        myTf.localScale = new Vector3(1, 1, 1);
        myTf.localPosition = new Vector3(0, 100, -500);

        // kind must be a valid index into spUpTips.
        imageShow.sprite = spUpTips[kind];
    }
    void Update()
    {
        if (curLife <= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Scaled time is used at normal speed and unscaled time otherwise, so a tip still
            // expires while the game is paused at timeScale 0; with life 2 it hides about two real
            // seconds later.
            if (Time.timeScale == 1)
            {
                curLife -= Time.deltaTime;
            }
            else
            {
                curLife -= Time.unscaledDeltaTime;
            }
        }
    }
}
