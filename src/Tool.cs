/*
 * Offers an unscaled clock, coroutine-based delayed calls, and setters that change one axis of a
 * Transform's position.
 */
using System;
using System.Collections;
using UnityEngine;

// Small helpers: delayed calls and single-axis position setters.
public static class Tool
{
    public static float time
    {
        get { return Time.unscaledTime; }
    }

    public static void SetCoroutine(MonoBehaviour mono, Action action, float delay, bool ignoreTimeScale = false)
    {
        mono.StartCoroutine(DelayCall(action, delay, ignoreTimeScale));
    }

    private static IEnumerator DelayCall(Action action, float delay, bool ignoreTimeScale)
    {
        // Polls unscaled time each frame, so the call still fires when timeScale is zero, where
        // WaitForSeconds would not finish. A delay of zero or less runs the action before
        // StartCoroutine returns.
        if (ignoreTimeScale)
        {
            float end = Time.unscaledTime + delay;
            while (Time.unscaledTime < end)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        action();
    }

    public static void SetLocalPositionX(this Transform tf, float x)
    {
        Vector3 pos = tf.localPosition;
        pos.x = x;
        tf.localPosition = pos;
    }

    public static void SetLocalPositionY(this Transform tf, float y)
    {
        Vector3 pos = tf.localPosition;
        pos.y = y;
        tf.localPosition = pos;
    }

    /// <summary>
    /// This one is not an extension method, and it sets the world position, unlike the two local
    /// setters.
    /// </summary>
    public static void SetPositionZ(Transform tf, float z)
    {
        Vector3 pos = tf.position;
        pos.z = z;
        tf.position = pos;
    }
}
