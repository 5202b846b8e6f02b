using UnityEngine;

// Google Analytics is not reachable here, so each event is only logged with Debug.Log.
public static class EventLogManager
{
    public static void logGAEvents(string eventName)
    {
        Debug.Log("GA event: " + eventName);
    }

    public static void logGABusinessEvents(string eventName, int amount)
    {
        Debug.Log("GA business event: " + eventName + " " + amount);
    }
}
