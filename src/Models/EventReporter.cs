/*
 * Extends the base event reporter so that each ReportEvent overload bypasses the base path and
 * sends at once when IsReportImmediately is true. Dictionary parameters are checked by
 * EventReportChecker whenever DebuggingProperties.IsDebug is true. The common properties come from
 * the provider passed to the base constructor.
 */
using System.Collections.Generic;
using Sytazo.ComponentModel;
using Sytazo.Net.WebServices.EventReport;
using Sytazo.QOS.Live.Interfaces;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 埋点服务基类
/// </summary>
internal class EventReporter : Sytazo.Net.WebServices.EventReport.EventReporter
{
    public EventReporter(string fridayAppId, IEventCommonPropertiesProvider commonPropertiesProvider) : base(fridayAppId, commonPropertiesProvider)
    {
        // FlushCacheDataAsync is called without being awaited, so construction does not wait for
        // the flush to finish.
        FlushCacheDataAsync();
    }

    /// <summary>
    /// 设置或获取立即上报模式
    /// </summary>
    public bool IsReportImmediately { get; set; }

    public override void ReportEvent(string eventId)
    {
        // The early return keeps an immediately sent event from also being handed to the base
        // ReportEvent.
        if (IsReportImmediately)
        {
            ReportEventImmediately(eventId);
            return;
        }

        base.ReportEvent(eventId);
    }

    public override void ReportEvent(string eventId, string eventValue)
    {
        if (IsReportImmediately)
        {
            ReportEventImmediately(eventId, eventValue);
            return;
        }

        base.ReportEvent(eventId, eventValue);
    }

    public override void ReportEvent<T>(string eventId, T eventValue)
    {
        if (IsReportImmediately)
        {
            ReportEventImmediately<T>(eventId, eventValue);
            return;
        }

        base.ReportEvent(eventId, eventValue);
    }

    public override void ReportEvent(string eventId, IDictionary<string, object> eventParams)
    {
        if (IsReportImmediately)
        {
            // No check is needed on this branch, because the ReportEventImmediately override below
            // runs it. Either way, each call is checked once.
            ReportEventImmediately(eventId, eventParams);
            return;
        }

        // The check runs before the base call, so an invalid name throws and the event is never
        // passed on.
        if (DebuggingProperties.IsDebug)
        {
            EventReportChecker.CheckIsAnyInvalidPropertyName(eventParams);
        }

        base.ReportEvent(eventId, eventParams);
    }

    public override void ReportEventImmediately(string eventId, IDictionary<string, object> eventParams)
    {
        if (DebuggingProperties.IsDebug)
        {
            EventReportChecker.CheckIsAnyInvalidPropertyName(eventParams);
        }

        base.ReportEventImmediately(eventId, eventParams);
    }
}
