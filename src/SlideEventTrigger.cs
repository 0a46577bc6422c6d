/*
 * Turns drag and click events, wired to its public methods, into the three callbacks given to
 * setMoveAction. Horizontal movement is measured between successive drag events, from the single
 * touch on Android and from the mouse elsewhere.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System;

public class SlideEventTrigger : MonoBehaviour
{
    System.Action BtnLeft;
    System.Action BtnRight;
    //自定义单击
    System.Action BtnClick;
    float LastMousePositionX;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 设置Btn 事件
    /// </summary>
    /// <param name="btnleft"></param>
    /// <param name="btnright"></param>
    /// <param name="btnclick"></param>
    public void setMoveAction(Action btnleft, Action btnright, Action btnclick)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
        BtnClick = btnclick;
    }
    //触发开始滑动时
    public void SetBeginDrag(BaseEventData baseEventData)
    {
        // On Android the start position is recorded only when exactly one finger is down.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }
    }
    //滑动中途
    public void SetDrag(BaseEventData baseEventData)
    {
        // Each drag event is compared with the previous one, not the drag start, and then stores
        // the new x, so a slow drag that moves under 50 pixels per event never fires. Example: x
        // going from 300 to 360 gives 60, so BtnLeft runs and 360 becomes the new base. Rightward
        // movement calls BtnLeft and leftward calls BtnRight; neither is null-checked, so
        // setMoveAction must run before any drag.
        float offsetx = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                offsetx = Input.GetTouch(0).position.x - LastMousePositionX;
                if (offsetx >= 50)
                {
                    BtnLeft();
                }
                else if (offsetx <= -50)
                {
                    BtnRight();
                }
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            offsetx = Input.mousePosition.x - LastMousePositionX;
            if (offsetx >= 50)
            {
                BtnLeft();
            }
            else if (offsetx <= -50)
            {
                BtnRight();
            }
            LastMousePositionX = Input.mousePosition.x;
        }
    }
    //触发点击事件
    public void PointClick(BaseEventData baseEventData)
    {
        if(BtnClick!=null)
           BtnClick();
    }
}
