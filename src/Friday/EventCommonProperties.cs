/*
 * Keeps process-wide event properties in a static concurrent dictionary, set or removed by key and
 * read back as a copy.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace Sytazo.QOS.Live.Friday
{
    internal static class EventCommonProperties
    {
        private static readonly ConcurrentDictionary<string, object> CommonProperties = new();

        public static void SetProperties(string key, object value)
        {
            // A repeated key keeps the last value written.
            CommonProperties.AddOrUpdate(key, value, (_, _) => value);
        }

        public static bool RemoveProperty(string key)
        {
            return CommonProperties.TryRemove(key, out _);
        }

        public static IDictionary<string, object> ToDictionary()
        {
            // The returned dictionary is a snapshot, so later changes do not reach it.
            return CommonProperties.ToDictionary(pair => pair.Key, pair => pair.Value);
        }
    }
}
