using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBoolVariable", menuName = "Variables/Bool")]
public class BoolVariableSO : ScriptableObject
{
#if UNITY_EDITOR
    [Multiline] public string DeveloperDescription = "";
#endif

    [SerializeField] private bool _value = false;

    public bool Value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            Raise();
        }
    }

    [SerializeField] private bool resetValue;

    protected List<BoolVariableListener> listeners = new List<BoolVariableListener>();

    private void Raise()
    {
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            listeners[i].OnEventRaised(this, _value);
        }
    }

    public void RegisterListener(BoolVariableListener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(BoolVariableListener listener)
    {
        listeners.Remove(listener);
    }

    public void Toogle()
    {
        Value = !Value;
    }

    public void Reset()
    {
        _value = resetValue;
    }

}
