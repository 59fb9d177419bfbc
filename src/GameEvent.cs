/*
 * Parameterless event asset. Raise first notifies the registered GameEventListener components,
 * then fires its own serialized onRaise callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
 
[CreateAssetMenu(fileName = "NewGameEvent", menuName = "Events/Game Event")]
public class GameEvent : ScriptableObject
{
    [SerializeField]
    private UnityEvent onRaise;
    private List<GameEventListener> listeners = new List<GameEventListener>();
 
    public void Raise()
	{
		// Listeners run in reverse registration order, and all of them run before the asset-level
		// onRaise callbacks.
		for(int i = listeners.Count -1; i >= 0; i--)
			listeners[i].OnEventRaised(this);

        onRaise.Invoke();
	}
 
    public void RegisterListener(GameEventListener listener)
    {
        listeners.Add(listener);
    }
 
    public void UnregisterListener(GameEventListener listener)
    {
        listeners.Remove(listener);
    }
}
