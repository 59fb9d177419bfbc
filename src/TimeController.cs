/*
 * Sets or toggles the global time scale from UI events. StopTimeDuringUnscaledTime freezes time
 * and sets it back to 1 after real seconds.
 */
using UnityEngine;
using System;

public class TimeController : MonoBehaviour
{
    private static Action pt;

    public void SetTimeScale(float _value)
    {
        Time.timeScale = _value;
    }
    public void ToggleTimeScale()
    {
        if (Time.timeScale != 0)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    public void StopTimeDuringUnscaledTime(float _value)
    {
        Time.timeScale = 0;
        // An unscaled wait is needed because a scaled wait never finishes while timeScale is 0.
        IEnumeratorHelper.DoAfterUnscaledTime(()=> {
            Time.timeScale = 1;
        },_value);
    }
}
