// Plain singleton base: the one instance of T, made on first use.
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
