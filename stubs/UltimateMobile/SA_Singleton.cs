// Stand-in for the ads, billing and leaderboard plug-in's SA_Singleton<T>: `instance` is the live T,
// or a new object holding one.
using System;
using System.Collections;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T current;

    public static T instance
    {
        get
        {
            if (current == null)
                current = FindObjectOfType<T>();
            if (current == null)
                current = new GameObject(typeof(T).Name).AddComponent<T>();
            return current;
        }
    }

    /// <summary>
    /// A service answers after the call has returned: the answer comes on the next frame.
    /// </summary>
    protected void AnswerLater(Action answer)
    {
        StartCoroutine(NextFrame(answer));
    }

    private static IEnumerator NextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
