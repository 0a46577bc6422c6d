using UnityEngine;

public class BulletMoveWithCamera : MonoBehaviour {
	// Update is called once per frame
	void Update () {
        // Moves along world forward at the camera's fly-shoot speed, not the bullet's own facing.
        transform.Translate(Vector3.forward * CameraManager.Instance.flyShootSpeed*Time.deltaTime, Space.World);
	}
}
