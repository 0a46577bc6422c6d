using UnityEngine;

/// <summary>
/// The pet that follows the hero in battle; its body hides while the pet itself is in control.
/// </summary>
public class Pet : MonoBehaviour
{
    public static Pet Instance;
    public Transform bodyTF;

    void Awake()
    {
        Instance = this;
    }

    public void SetBodyTFShow(bool isShow)
    {
        bodyTF.gameObject.SetActive(isShow);
    }
}
