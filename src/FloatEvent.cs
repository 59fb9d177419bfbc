/*
 * Float event asset that passes a raised value, together with itself, to every FloatEventListener
 * currently registered.
 */
using System.Collections.Generic;
using UnityEngine;
 
[CreateAssetMenu(fileName = "NewFloatEvent", menuName = "Events/Float Event")]
public class FloatEvent : ScriptableObject
{
    private List<FloatEventListener> listeners = new List<FloatEventListener>();
 
    public void Raise(float _value)
	{
		// Iterating from the end keeps the loop valid if a listener removes itself while handling
		// the raise.
		for(int i = listeners.Count -1; i >= 0; i--)
			listeners[i].OnEventRaised(this, _value);
	}
 
    public void RegisterListener(FloatEventListener listener)
    {
        listeners.Add(listener);
    }
 
    public void UnregisterListener(FloatEventListener listener)
    {
        listeners.Remove(listener);
    }
}
