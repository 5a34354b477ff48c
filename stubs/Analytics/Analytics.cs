// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are recorded in memory
// instead of being sent, so the host can read what the game tracked.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        InvalidData
    }

    public class CustomEventRecord
    {
        public readonly string Name;
        public readonly Dictionary<string, object> Values;

        public CustomEventRecord(string name, Dictionary<string, object> values)
        {
            Name = name;
            Values = values;
        }
    }

    public static class Analytics
    {
        private static readonly List<CustomEventRecord> _events = new List<CustomEventRecord>();

        public static IReadOnlyList<CustomEventRecord> Events
        {
            get { return _events; }
        }

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
            {
                return AnalyticsResult.InvalidData;
            }

            // The values are copied, so later changes to the caller's dictionary do not alter the record.
            var values = eventData == null
                ? new Dictionary<string, object>()
                : new Dictionary<string, object>(eventData);
            _events.Add(new CustomEventRecord(customEventName, values));
            return AnalyticsResult.Ok;
        }

        public static void Reset()
        {
            _events.Clear();
        }
    }
}
