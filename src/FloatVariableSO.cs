using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "NewFloatVariable", menuName = "Variables/Float")]
public class FloatVariableSO : ScriptableObject
{
#if UNITY_EDITOR
    [Multiline] public string DeveloperDescription = "";
#endif

    [SerializeField] private float _value = 0;

    public float Value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            OnChangeRaise();
            if (_value == minMax.y)
            {
                OnHitMaxRaise();
            }
            if (_value == minMax.x)
            {
                OnHitMinRaise();
            }
        }
    }

    [SerializeField] private Vector2 minMax;

    private List<FloatVariableListener> listeners = new List<FloatVariableListener>();

    public void RegisterListener(FloatVariableListener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(FloatVariableListener listener)
    {
        listeners.Remove(listener);
    }

    public void OnChangeRaise()
    {
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnChangeEventRaised(this, _value);
        }
    }

    public void OnHitMaxRaise()
    {
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnHitMaxEventRaised(this, _value);
        }
    }

    public void OnHitMinRaise()
    {
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnHitMinEventRaised(this, _value);
        }
    }

    public void Add(float _value)
    {
        Value = Mathf.Min(minMax.y, Value + _value);
    }

    public void Increase()
    {
        Value = Mathf.Min(minMax.y, Value + 1);
    }

    public void Decrease()
    {
        Value = Mathf.Max(minMax.x, Value - 1);
    }

    public void OnValidate()
    {
        float tempValue = _value;
        _value = -17823.123f;
        Value = tempValue;
    }
}
