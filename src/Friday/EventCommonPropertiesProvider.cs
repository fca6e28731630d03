/*
 * Supplies the shared event properties from EventCommonProperties to the event reporting library
 * and passes filtered sets through unchanged.
 */
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.QOS.Live.Friday
{
    internal class EventCommonPropertiesProvider : IEventCommonPropertiesProvider
    {
        private readonly object _lockHelper = new();

        public IDictionary<string, object> BuildCommonProperties()
        {
            // The lock orders only the callers of this provider, and writers in
            // EventCommonProperties do not take it.
            lock (_lockHelper)
            {
                return EventCommonProperties.ToDictionary();
            }
        }

        public IDictionary<string, object> FilterCommonProperties(
            IDictionary<string, object> commonProperties)
        {
            return commonProperties;
        }
    }
}
