using UnityEngine;

// MonoBehaviour singleton that makes its own GameObject on first use and keeps it across scenes.
public class DDOLSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T mInstance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}
