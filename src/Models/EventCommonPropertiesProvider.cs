/*
 * Feeds the base event reporter its common properties from the static EventCommonProperties store,
 * and hands the filter input back unchanged.
 */
using System.Collections.Generic;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.QOS.Live.Models;

internal class EventCommonPropertiesProvider : IEventCommonPropertiesProvider
{
    private readonly object _lockHelper = new();

    public IDictionary<string, object> BuildCommonProperties()
    {
        lock (_lockHelper)
        {
            return EventCommonProperties.ToDictionary();
        }
    }

    /// <summary>
    /// No filtering takes place, and the same dictionary instance is returned.
    /// </summary>
    public IDictionary<string, object> FilterCommonProperties(IDictionary<string, object> commonProperties)
    {
        return commonProperties;
    }
}
