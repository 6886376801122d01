// Stands in for the analytics service: each event is printed.
using UnityEngine;

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) { Debug.Log("[analytics] " + eventName); }
    public static void logLevelStarted(string name, string level) { Debug.Log("[analytics] " + name + " " + level); }
    public static void logLevelCompleted(string name, string level) { Debug.Log("[analytics] " + name + " " + level); }
    public static void logLevelFailed(string name, string level) { Debug.Log("[analytics] " + name + " " + level); }
}
