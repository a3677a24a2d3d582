// Stand-in for Unity Analytics (no analytics service here): records what it is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
    }

    public static class Analytics
    {
        public static List<KeyValuePair<string, IDictionary<string, object>>> Sent { get; } = new List<KeyValuePair<string, IDictionary<string, object>>>();
        public static string UserId { get; private set; }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Nothing is sent: the event and a copy of its data are only recorded.
            Sent.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData == null ? null : new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserId(string userId)
        {
            UserId = userId;
            return AnalyticsResult.Ok;
        }

        internal static void Reset()
        {
            Sent.Clear();
            UserId = null;
        }
    }
}
