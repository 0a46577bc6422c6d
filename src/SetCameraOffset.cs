/*
 * On enable, stops the camera; after delay it restarts the camera at speed, and one second later
 * restores the tempSpeed saved at enable.
 */
using UnityEngine;

public class SetCameraOffset : MonoBehaviour {
    public float speed;
    float oriSpeed;
    public float delay;
    private void OnEnable()
    {
        if (CameraManager.Instance == null)
            return;
        oriSpeed = CameraManager.Instance.tempSpeed;
        CameraManager.Instance.SetStopCamera(true);
        Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => { if (CameraManager.Instance != null) { CameraManager.Instance.SetStopCamera(false); CameraManager.Instance.SetSpeed(speed); } }, delay);
        // Example: with a delay of 2, the new speed is set at 2 s and the old speed is restored at
        // 3 s.
        Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => { if (CameraManager.Instance != null) CameraManager.Instance.SetSpeed(oriSpeed); }, delay + 1f);

    }
}
