/*
 * Connects IntEvent assets to int responses set in the inspector. The component registers with
 * each event while enabled and answers a raise through the matching entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
 
public class IntEventListener : MonoBehaviour
{
    [System.Serializable]
    public class Listener {
        public string name;
        public IntEvent Event;
        public UnityEventInt Response;
    }

    public List<Listener> listeners;

    void OnEnable()
    {
		// Entries left without an event are neither registered here nor unregistered in OnDisable.
		foreach(Listener listener in listeners) {
            if (listener.Event != null)
            {
                listener.Event.RegisterListener(this);
            }
		}
    }
 
    void OnDisable()
    {
		foreach(Listener listener in listeners) {
            if (listener.Event != null)
            {
                listener.Event.UnregisterListener(this);
            }
		}
    }
 
    public void OnEventRaised(IntEvent _event, int _value)
    {
		// The first entry matching the raising event handles it; if nothing matches, the raise has
		// no effect.
		Listener listener = listeners.Find(x => x.Event == _event);  

		if (listener != null)
		{
			listener.Response.Invoke(_value);
		}  
    }
}
