/*
 * Moves the object upward at speed units per second for a given time, then snaps it back to the
 * local position recorded in Awake; the time source can be scaled or unscaled.
 */
using System;
using UnityEngine;

public class TransformController : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private bool unscaledDeltaTime;
    
    private bool moveUp;
    private Vector3 startLocalPos;

    private void Awake()
    {
        startLocalPos = transform.localPosition;
    }
    
    public void MoveUpDuringTime(float _duration)
    {
        moveUp = true;
        // Each call schedules its own Stop, so a second call made during movement is cut short by
        // the first call's Stop.
        DoAfterTime(Stop, _duration);
    }
    
    
    private void DoAfterTime(Action action, float _time)
    {
        if(unscaledDeltaTime)
            IEnumeratorHelper.DoAfterUnscaledTime(Stop, _time);
        else
            IEnumeratorHelper.DoAfterTime(this, Stop, _time);
    }

    private void Stop()
    {
        moveUp = false;
        ResetLocalPos();
    }

    private void ResetLocalPos()
    {
        transform.localPosition = startLocalPos;
    }
    
    private float GetDeltaTime()
    {
        return unscaledDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime;
    }
    

    private void Update()
    {
        if(moveUp)
            transform.Translate(Vector3.up * GetDeltaTime() * speed);
    }
}
