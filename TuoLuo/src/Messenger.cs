using System.Collections.Generic;

public delegate void Callback();

/// <summary>
/// Named game events: every handler added for an event runs when it is broadcast.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Callback> eventTable = new Dictionary<string, Callback>();

    public static void AddListener(string eventType, Callback handler)
    {
        eventTable.TryGetValue(eventType, out Callback callbacks);
        eventTable[eventType] = callbacks + handler;
    }

    public static void Broadcast(string eventType)
    {
        if (eventTable.TryGetValue(eventType, out Callback callbacks))
        {
            callbacks();
        }
    }
}
