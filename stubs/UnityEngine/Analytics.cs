// Stands in for the Unity engine's analytics service: each event is printed with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {

    /// <summary>Prints "[analytics] &lt;event&gt; {k=v, ...}".</summary>
    public static class AnalyticsEvent {
        /// <summary>
        /// Returns nothing and prints the event instead of sending it, whereas Unity's Custom
        /// returns an AnalyticsResult.
        /// </summary>
        public static void Custom(string eventName, IDictionary<string, object> eventData = null) {
            var data = (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value);
            Console.WriteLine($"[analytics] {eventName} {{{string.Join(", ", data)}}}");
        }
        public static void LevelComplete(int levelIndex, IDictionary<string, object> eventData = null) =>
            Custom("level_complete", With(levelIndex, eventData));
        public static void LevelSkip(int levelIndex, IDictionary<string, object> eventData = null) =>
            Custom("level_skip", With(levelIndex, eventData));

        static IDictionary<string, object> With(int levelIndex, IDictionary<string, object> eventData) =>
            new[] { new KeyValuePair<string, object>("level_index", levelIndex) }.Concat(eventData ?? new Dictionary<string, object>())
                .ToDictionary(p => p.Key, p => p.Value);
    }

}
