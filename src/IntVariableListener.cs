/*
 * Lets a scene object react, through Inspector-wired UnityEvents, to IntVariableSO assets. While
 * enabled, the component registers itself with each configured variable and receives callbacks
 * carrying the variable and its value. Each callback finds the matching Listener entry and invokes
 * its event. On a change, every ValueCheckEvent of that entry tests the value against its
 * threshold.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

public class IntVariableListener : MonoBehaviour
{
    public enum ECompareMode
    {
        Equals,
        GreaterThan,
        LessThan
    }

    /// <summary>
    /// One Inspector entry pairing a variable with its events; entries are matched to callbacks by
    /// reference equality on Event.
    /// </summary>
    [Serializable]
    public class Listener
    {
        public string name;
        public IntVariableSO Event;
        public UnityEventInt OnChangeEvent;
        public UnityEventInt OnHitMaxEvent;
        public UnityEventInt OnHitMinEvent;

        public List<ValueCheckEvent> valueCheckEvents;
    }

    [Serializable]
    public class ValueCheckEvent
    {
        public ECompareMode eCompareMode = ECompareMode.Equals;
        public int testValue;
        public UnityEventInt OnCheck;
    }

    /// <summary>
    /// When true, Awake pushes each variable's current value to its OnChangeEvent once at startup.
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
    /// Registers once per entry with a non-null Event; an entry without a variable gets no
    /// callbacks.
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

    public void OnChangeEventRaised(IntVariableSO _event, int _value)
    {
        // Only the first entry naming this variable is found, so duplicate entries for one asset
        // are ignored.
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
                        // Integer comparison is exact; with testValue 3 and Equals, only a value
                        // of 3 fires OnCheck.
                        if (_event.Value == checkEvent.testValue)
                        {
                            checkEvent.OnCheck.Invoke(_value);
                        }
                        break;

                    case ECompareMode.GreaterThan:
                        if (_event.Value > checkEvent.testValue)
                        {
                            checkEvent.OnCheck.Invoke(_value);
                        }
                        break;

                    // With testValue 3 and a new value of 2, 2 < 3 holds and OnCheck is invoked
                    // with 2.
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

    public void OnHitMaxEventRaised(IntVariableSO _event, int _value)
    {
        Listener listener = listeners.Find(x => x.Event == _event);
        if (listener != null)
        {
            listener.OnHitMaxEvent.Invoke(_value);
        }
    }

    public void OnHitMinEventRaised(IntVariableSO _event, int _value)
    {
        Listener listener = listeners.Find(x => x.Event == _event);
        if (listener != null)
        {
            listener.OnHitMinEvent.Invoke(_value);
        }
    }
}
