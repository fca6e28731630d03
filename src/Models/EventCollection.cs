using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.QOS.Live.Interfaces;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// Reports usage events, carrying the properties set through <see cref="EventCommonProperties"/>, to the event service.
/// </summary>
public class EventCollection : IEventCollection
{
    private readonly EventReporter _eventReporter;

    /// <summary>
    /// Creating it also sends what an earlier instance cached for the same app id.
    /// </summary>
    public EventCollection(string fridayAppId)
    {
        _eventReporter = new EventReporter(fridayAppId, new EventCommonPropertiesProvider());
    }

    /// <inheritdoc />
    public Task CacheDataAsync()
    {
        return _eventReporter.CacheDataAsync();
    }

    /// <inheritdoc />
    public void ReportEvent(string eventId)
    {
        _eventReporter.ReportEvent(eventId);
    }

    /// <inheritdoc />
    public void ReportEvent(string eventId, IDictionary<string, object> eventParams)
    {
        _eventReporter.ReportEvent(eventId, eventParams);
    }
}
