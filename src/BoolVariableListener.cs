/*
 * Forwards BoolVariableSO values to responses set in the inspector. It does this when a registered
 * variable calls OnEventRaised, and also by reading each variable's current Value, either on
 * demand or once at Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
 
public class BoolVariableListener : MonoBehaviour
{
    [System.Serializable]
    public class Listener {
        public string name;
        public BoolVariableSO Event;
        public UnityEventBool Response;
    }

    [SerializeField]
    private bool onStart;

    public List<Listener> listeners;

    /// <summary>
    /// With onStart set, the responses receive the variables' values once, after OnEnable has
    /// already registered this component.
    /// </summary>
    void Start() {
        if (onStart)
            InvokeResponses();
    }

    /// <summary>
    /// Unlike OnEnable, this loop has no null check, so every entry needs a variable assigned
    /// before it runs.
    /// </summary>
    public void InvokeResponses(){
        foreach (Listener listener in listeners) {
            listener.Response.Invoke(listener.Event.Value);
        }
    }

    void OnEnable()
    {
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
 
    public void OnEventRaised(BoolVariableSO _event, bool _value)
    {
		// The first entry whose variable matches gets the value; a variable that matches no entry
		// is ignored.
		Listener listener = listeners.Find(x => x.Event == _event);  

		if (listener != null)
		{
			listener.Response.Invoke(_value);
		}  
    }
}
