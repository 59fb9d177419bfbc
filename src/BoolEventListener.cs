/*
 * Connects BoolEvent assets to responses set in the inspector. While enabled, the component
 * registers itself with each entry's event, and a raise is routed back to the entry that matches
 * that event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
 
public class BoolEventListener : MonoBehaviour
{
    [System.Serializable]
    public class Listener {
        public string name;
        public BoolEvent Event;
        public UnityEventBool Response;
    }

    public List<Listener> listeners;

    void OnEnable()
    {
		// Entries with no event assigned are skipped. One registration is added per entry, and
		// OnDisable removes them the same way.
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
 
    public void OnEventRaised(BoolEvent _event, bool _value)
    {
		// Find returns the first entry whose event matches, so only that entry's Response runs; an
		// event with no matching entry does nothing.
		Listener listener = listeners.Find(x => x.Event == _event);  

		if (listener != null)
		{
			listener.Response.Invoke(_value);
		}  
    }
}
