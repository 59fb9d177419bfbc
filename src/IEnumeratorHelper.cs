/*
 * Runs an action after a delay, or repeatedly, through coroutines hosted on the caller's
 * MonoBehaviour, so deactivating or destroying that host cancels them. The unscaled variant
 * creates its own temporary GameObject host and destroys it after the action, so it fires even
 * while Time.timeScale is 0.
 */
using System;
using System.Collections;
using UnityEngine;

public static class IEnumeratorHelper
{
    public static Coroutine DoAfterTime(MonoBehaviour mb, Action action, float time)
    {
        return mb.StartCoroutine(DoAfterTime(action, time));
    }

    public static Coroutine DoAfterUnscaledTime(Action action, float time)
    {
        MonoBehaviour mb = new GameObject().AddComponent<HUDController>();
        return mb.StartCoroutine(DoAfterUnscaledTimeCo(() =>
        {
            action();
            UnityEngine.Object.Destroy(mb.gameObject);
        }, time));
    }

    static IEnumerator DoAfterTime(Action action, float time)
    {
        yield return new WaitForSeconds(time);
        action();
    }
    static IEnumerator DoAfterUnscaledTimeCo(Action action, float time)
    {
        yield return new WaitForSecondsRealtime(time);
        action();
    }

    public static Coroutine DoRepatingAfterTime(MonoBehaviour mb, Action action, float time)
    {
        return mb.StartCoroutine(DoRepatingAfterTime(action, time));
    }

    static IEnumerator DoRepatingAfterTime(Action action, float time)
    {
        // Loops until stopped with StopCoroutine on the returned Coroutine or by deactivating or
        // destroying the host.
        while (true)
        {
            yield return new WaitForSeconds(time);
            action();
        }
    }
}
