using UnityEngine;

// Pauses and resumes the game through Time.timeScale.
public static class TimeScale
{
    public static void SetPause(bool isPause)
    {
        Time.timeScale = isPause ? 0f : 1f;
    }
}
