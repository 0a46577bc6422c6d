using System;
using UnityEngine;

/// <summary>
/// The battle camera: follows the role in control at an offset, can be sent to look at a point for a while,
/// stopped, sped up or slowed, and blurred behind the story dialog.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;
    public float tempDistance = 0;
    public float tempHeigh = 2;
    public float tempWidth = -8;
    public float tempSpeed = 5;
    public float flyShootSpeed = 5;
    public GameObject cameraBlur;
    bool isStop;
    Vector3 lookPos;
    float lookStartTm;
    float lookEndTm;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (isStop || Time.time < lookStartTm)
            return;
        if (Time.time < lookEndTm)
            MoveTo(lookPos);
        else if (Player.Instance)
            MoveTo(Player.Instance.curTransform.position + new Vector3(tempDistance, tempHeigh, tempWidth));
    }

    void MoveTo(Vector3 goal)
    {
        transform.position = Vector3.Lerp(transform.position, goal, tempSpeed * Time.deltaTime);
    }

    /// <summary>
    /// After delayTm, moves to targetPos facing targetRot for goTm + stayTm seconds, then follows the role
    /// again; isStay keeps it there until the next move.
    /// </summary>
    public void MoveToTarget(Vector3 targetPos, Vector3 targetRot, float stayTm, float goTm = 0f, float delayTm = 0f, bool isStay = false)
    {
        lookPos = targetPos;
        transform.eulerAngles = targetRot;
        lookStartTm = Time.time + delayTm;
        lookEndTm = isStay ? float.MaxValue : lookStartTm + goTm + Math.Max(stayTm, 0f);
    }

    public void SetStopCamera(bool isStop)
    {
        this.isStop = isStop;
    }

    public void SetSpeed(float speed)
    {
        tempSpeed = speed;
    }

    public void ShowCameraBlur(bool isShow)
    {
        cameraBlur.SetActive(isShow);
    }
}
