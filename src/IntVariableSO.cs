using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewIntVariable", menuName = "Variables/Int")]
public class IntVariableSO : ScriptableObject
{
#if UNITY_EDITOR
    [Multiline] public string DeveloperDescription = "";
#endif

    [SerializeField] private int _value = 0;

    public int Value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            OnChangeRaise();
        }
    }

    private List<IntVariableListener> listeners = new List<IntVariableListener>();

    public void RegisterListener(IntVariableListener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(IntVariableListener listener)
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
}
