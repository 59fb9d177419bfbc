/*
 * Keeps one multicast delegate per message type. Triggering uses the message's runtime type, so a
 * listener registered for a base type does not hear derived messages.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Listeners are kept by message type; TriggerEvent calls the ones of the message's exact type.
/// </summary>
public static class EventManager
{
    static Dictionary<Type, Action<EventMessage>> listeners = new Dictionary<Type, Action<EventMessage>>();

    public static void StartListening<T>(Action<EventMessage> listener) where T : EventMessage
    {
        Action<EventMessage> current;
        listeners.TryGetValue(typeof(T), out current);
        // For a new type, current is null, and null + listener is just listener.
        listeners[typeof(T)] = current + listener;
    }

    public static void StopListening<T>(Action<EventMessage> listener) where T : EventMessage
    {
        Action<EventMessage> current;
        if (listeners.TryGetValue(typeof(T), out current))
        {
            // Removing the last listener stores null, which TriggerEvent checks for.
            listeners[typeof(T)] = current - listener;
        }
    }

    public static void TriggerEvent(EventMessage message)
    {
        Action<EventMessage> current;
        if (listeners.TryGetValue(message.GetType(), out current) && current != null)
        {
            current(message);
        }
    }
}
