// Stand-in for the analytics service: keeps and logs each reported event; sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager
{
    private static readonly AnalyticsManager manager = new AnalyticsManager();

    public readonly List<string> events = new List<string>();

    public static AnalyticsManager sharedManager()
    {
        return manager;
    }

    public void reportEvent(string eventName, Dictionary<string, object> parameters)
    {
        events.Add(eventName);
        Debug.Log("analytics: " + eventName);
    }
}
