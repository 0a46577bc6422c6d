using UnityEngine;

/// <summary>
/// Switches which camera shows the 3-D canvas (0 the game's, 1 the login screen's). Made on first use; kept across scene loads.
/// </summary>
public class Canvas3DManager : MonoBehaviour
{
    static Canvas3DManager instance;

    public static Canvas3DManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("Canvas3DManager").AddComponent<Canvas3DManager>();
            }
            return instance;
        }
    }

    public Camera[] cameras = new Camera[0];

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeCamera(int index)
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].gameObject.SetActive(i == index);
        }
    }
}
