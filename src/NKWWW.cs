/*
 * Request starts the coroutine on the owner, so the request stops if the owner is destroyed or its
 * object deactivated. At most one of the three callbacks runs per request. The time-out counts
 * unscaled time, so a paused game still counts down.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// One WWW request with a time-out, run as a coroutine on its owner; a form makes it a POST.
/// </summary>
public class NKWWW
{
    string url;
    MonoBehaviour owner;
    WWWForm form;

    /// <summary>
    /// Seconds before onTimeout; read when the request starts.
    /// </summary>
    public int TimeOut = 10;

    public NKWWW(string url, MonoBehaviour owner)
    {
        this.url = url;
        this.owner = owner;
    }

    public void AddField(string key, string value)
    {
        if (form == null)
        {
            form = new WWWForm();
        }
        form.AddField(key, value);
    }

    public void Request(Action<WWW> onSuccess, Action<string> onFailed, Action onTimeout)
    {
        owner.StartCoroutine(request(onSuccess, onFailed, onTimeout));
    }

    IEnumerator request(Action<WWW> onSuccess, Action<string> onFailed, Action onTimeout)
    {
        WWW www = (form == null) ? new WWW(url) : new WWW(url, form);
        // For example, starting at unscaled time 3.0 with TimeOut 10 gives a limit of 13.0.
        float limit = Time.unscaledTime + TimeOut;
        while (!www.isDone)
        {
            if (Time.unscaledTime >= limit)
            {
                onTimeout();
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            onFailed(www.error);
        }
        else
        {
            onSuccess(www);
        }
    }
}
