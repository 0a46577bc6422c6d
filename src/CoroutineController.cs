// Runs coroutines that must outlive the objects that start them (Tool.SetCoroutine callers).
public class CoroutineController : DDOLSingleton<CoroutineController>
{
}
