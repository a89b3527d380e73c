using System.Collections.Generic;

/// <summary>
/// Maps each event id to one combined delegate. Subscribe chains handlers onto it, Unsubscribe
/// removes them, and Notify calls the whole chain with the id and a payload.
/// </summary>
public class SingleEvent<T>
{
    public delegate void EventHandler(T eventId, object para);

    private Dictionary<T, EventHandler> _EventHandlers;

    public SingleEvent()
    {
        _EventHandlers = new Dictionary<T, EventHandler>();
    }

    public void Subscribe(T eventId, EventHandler handler)
    {
        if (_EventHandlers == null)
        {
            return;
        }
        if (_EventHandlers.ContainsKey(eventId))
        {
            _EventHandlers[eventId] += handler;
        }
        else
        {
            _EventHandlers.Add(eventId, handler);
        }
    }

    public void Unsubscribe(T eventId, EventHandler handler)
    {
        if (_EventHandlers == null)
        {
            return;
        }
        if (_EventHandlers.ContainsKey(eventId))
        {
            // Removing the last handler leaves the key mapped to null, which Notify checks for.
            _EventHandlers[eventId] -= handler;
        }
    }

    public void Notify(T eventId, object para)
    {
        if (_EventHandlers == null || !_EventHandlers.ContainsKey(eventId))
        {
            return;
        }
        // The delegate is read before the call, so handlers that subscribe or unsubscribe during
        // it affect only later Notify calls.
        EventHandler handler = _EventHandlers[eventId];
        if (handler != null)
        {
            handler(eventId, para);
        }
    }
}
