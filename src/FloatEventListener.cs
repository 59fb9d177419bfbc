/*
 * Routes FloatEvent raises to per-entry responses set in the inspector. The component is
 * registered with each assigned event only while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
 
public class FloatEventListener : MonoBehaviour
{
    [System.Serializable]
    public class Listener {
        public string name;
        public FloatEvent Event;
        public UnityEventFloat Response;
    }

    public List<Listener> listeners;

    void OnEnable()
    {
		// An entry whose Event is unset gets no registration, and OnDisable skips it the same way.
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
 
    public void OnEventRaised(FloatEvent _event, float _value)
    {
		// Only the first entry bound to the raised event responds; raises from any other event are
		// dropped.
		Listener listener = listeners.Find(x => x.Event == _event);  

		if (listener != null)
		{
			listener.Response.Invoke(_value);
		}  
    }
}
