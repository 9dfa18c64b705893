/*
 * Provides a coroutine that eases Time.timeScale between two values over a duration measured in
 * unscaled seconds.
 */
using System.Collections;
using UnityEngine;

internal sealed class TimescaleLerper : MonoBehaviour
{
    private static TimescaleLerper instance;
    internal static TimescaleLerper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(TimescaleLerper)) as TimescaleLerper;
                if (instance != null)
                    return instance;
                var gameobj = new GameObject("TimescaleLerper");
                instance = gameobj.AddComponent<TimescaleLerper>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The step is 1/duration, so a duration of 0.5 gives a step of 2. Each frame's deltaTime is
    /// divided by the current timeScale to cancel the scaling. The loop stops once progress is
    /// within 0.01 of 1, and the end value is then set exactly.
    /// </summary>
    internal IEnumerator Lerp(float start, float end, float duration)
    {
        var time = 0.0f;
        var step = 1.0f / duration;

        while (1f - time > 0.01f)
        {
            Time.timeScale = Mathf.Lerp(start, end, time);
            time += step * Time.deltaTime / Time.timeScale;
            yield return null;
        }
        Time.timeScale = end;
    }
}
