// Stand-in for the AppsFlyer analytics SDK (global class AppsFlyer): the events are logged, nothing is sent.
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appId) { }
    public static void init(string key, string callbackObject) { }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        UnityEngine.Debug.Log("[AppsFlyer] " + eventName + " " + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)));
    }
}
