/*
 * Integer event asset that hands each raised value to every registered IntEventListener.
 */
using System.Collections.Generic;
using UnityEngine;
 
[CreateAssetMenu(fileName = "NewIntEvent", menuName = "Events/Int Event")]
public class IntEvent : ScriptableObject
{
    private List<IntEventListener> listeners = new List<IntEventListener>();
 
    public void Raise(int _value)
	{
		// Unlike the other event assets, this loop runs forwards and calls listeners in
		// registration order.
		for(int i = 0; i < listeners.Count ; i++)
			listeners[i].OnEventRaised(this, _value);
	}
 
    public void RegisterListener(IntEventListener listener)
    {
        listeners.Add(listener);
    }
 
    public void UnregisterListener(IntEventListener listener)
    {
        listeners.Remove(listener);
    }
}
