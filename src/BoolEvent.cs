/*
 * Bool event asset: listener components register themselves with it, and Raise hands this asset
 * and a value to each registered listener.
 */
using System.Collections.Generic;
using UnityEngine;
 
[CreateAssetMenu(fileName = "NewBoolEvent", menuName = "Events/Bool Event")]
public class BoolEvent : ScriptableObject
{
    protected List<BoolEventListener> listeners = new List<BoolEventListener>();
 
    public void Raise(bool _value)
	{
		// The loop runs backwards, so a listener that unregisters during its own callback does not
		// shift entries that have not been visited yet.
		for(int i = listeners.Count -1; i >= 0; i--)
			listeners[i].OnEventRaised(this, _value);
	}
 
    public void RegisterListener(BoolEventListener listener)
    {
        listeners.Add(listener);
    }
 
    public void UnregisterListener(BoolEventListener listener)
    {
        listeners.Remove(listener);
    }
}
