/*
 * Maps GameEvent assets to UnityEvent responses on this component. It registers while enabled and
 * answers a raise through the matching entry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
 
public class GameEventListener : MonoBehaviour
{
    [System.Serializable]
    public class Listener {
        public GameEvent Event;
        public UnityEvent Response;
    }

    public List<Listener> listeners;

    void OnEnable()
    {
		// There is no null check here, so every entry must have an Event assigned, or enabling and
		// disabling the component throw.
		foreach(Listener listener in listeners) {
            listener.Event.RegisterListener(this);
		}
    }
 
    void OnDisable()
    {
		foreach(Listener listener in listeners) {
            listener.Event.UnregisterListener(this);
		}
    }
 
    public void OnEventRaised(GameEvent _event)
    {
		// A raise from an event that no entry lists is ignored.
		Listener listener = listeners.Find(x => x.Event == _event);  
 
		if (listener != null)
		{
			listener.Response.Invoke();
		}  
    }
}
