/*
 * Lets a scene object react, through Inspector-wired UnityEvents, to FloatVariableSO assets. While
 * enabled, the component registers itself with each configured variable. The variable calls back
 * with itself and its value, and the callback looks up the matching Listener entry and fires that
 * entry's events. On a change, each ValueCheckEvent compares the value with a fixed threshold and
 * fires only when the comparison holds.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

public class FloatVariableListener : MonoBehaviour
{
    public enum ECompareMode
    {
        Equals,
        GreaterThan,
        LessThan
    }

    /// <summary>
    /// One Inspector entry that pairs a variable with its events; callbacks pick the entry by
    /// reference equality on Event.
    /// </summary>
    [Serializable]
    public class Listener
    {
        public string name;
        public FloatVariableSO Event;
        public UnityEventFloat OnChangeEvent;
        public UnityEventFloat OnHitMaxEvent;
        public UnityEventFloat OnHitMinEvent;

        public List<ValueCheckEvent> valueCheckEvents;
    }

    [Serializable]
    public class ValueCheckEvent
    {
        public string name;
        public ECompareMode eCompareMode = ECompareMode.Equals;
        public float testValue;
        public UnityEventFloat OnCheck;
    }

    /// <summary>
    /// When true, Awake fires each entry's OnChangeEvent once with the variable's current value,
    /// before any change happens.
    /// </summary>
    [SerializeField] private bool onAwake = false;

    [SerializeField] private List<Listener> listeners;

    void Awake()
    {
        if (onAwake)
        {
            foreach (Listener x in listeners)
            {
                x.OnChangeEvent.Invoke(x.Event.Value);
            }
        }
    }

    /// <summary>
    /// Registration happens once per entry, so an asset named by two entries receives this
    /// component twice; OnDisable removes it the same way.
    /// </summary>
    private void OnEnable()
    {
        foreach (Listener l in listeners)
        {
            if (l.Event != null)
            {
                l.Event.RegisterListener(this);
            }
        }
    }

    private void OnDisable()
    {
        foreach (Listener l in listeners)
        {
            if (l.Event != null)
            {
                l.Event.UnregisterListener(this);
            }
        }
    }

    public void OnChangeEventRaised(FloatVariableSO _event, float _value)
    {
        // Find returns the first entry whose Event is this variable, so a later entry naming the
        // same asset is never used here.
        Listener listener = listeners.Find(x => x.Event == _event);
        if (listener != null)
        {
            listener.OnChangeEvent.Invoke(_value);
        }

        if (listener != null && listener.valueCheckEvents != null && listener.valueCheckEvents.Count > 0)
        {
            foreach (ValueCheckEvent checkEvent in listener.valueCheckEvents)
            {
                switch (checkEvent.eCompareMode)
                {
                    case ECompareMode.Equals:
                        // The check reads the variable's current Value rather than the passed
                        // _value, using exact float equality, so a value that is off only by
                        // rounding does not match.
                        if (_event.Value == checkEvent.testValue)
                        {
                            checkEvent.OnCheck.Invoke(_value);
                        }
                        break;

                    // With testValue 5 and a new value of 7, 7 > 5 holds, so OnCheck is invoked
                    // with 7; a value of exactly 5 does not fire.
                    case ECompareMode.GreaterThan:
                        if (_event.Value > checkEvent.testValue)
                        {
                            checkEvent.OnCheck.Invoke(_value);
                        }
                        break;

                    case ECompareMode.LessThan:
                        if (_event.Value < checkEvent.testValue)
                        {
                            checkEvent.OnCheck.Invoke(_value);
                        }
                        break;
                }
            }
        }
    }

    public void OnHitMaxEventRaised(FloatVariableSO _event, float _value)
    {
        Listener listener = listeners.Find(x => x.Event == _event);
        if (listener != null)
        {
            listener.OnHitMaxEvent.Invoke(_value);
        }
    }

    public void OnHitMinEventRaised(FloatVariableSO _event, float _value)
    {
        Listener listener = listeners.Find(x => x.Event == _event);
        if (listener != null)
        {
            listener.OnHitMinEvent.Invoke(_value);
        }
    }
}
