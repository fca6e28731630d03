/*
 * Routes every event either to the base reporter's queued path or to its immediate path, chosen by
 * IsReportImmediately at each call. When DebuggingProperties.IsDebug is set, it checks parameter
 * names before dictionary events are sent.
 */
using Sytazo.ComponentModel;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.QOS.Live.Friday
{
    internal class EventDefaultReporter : EventReporter
    {
        internal EventDefaultReporter(string fridayAppId, IEventCommonPropertiesProvider commonPropertiesProvider) : base(fridayAppId, commonPropertiesProvider)
        {
#pragma warning disable CS4014
            FlushCacheDataAsync();
#pragma warning restore CS4014
        }

        /// <summary>
        /// The property is read on each call, so switching it affects only events reported
        /// afterwards.
        /// </summary>
        public bool IsReportImmediately { get; set; }

        public override void ReportEvent(string eventId)
        {
            if (IsReportImmediately)
            {
                ReportEventImmediately(eventId);
            }
            else
            {
                base.ReportEvent(eventId);
            }
        }

        public override void ReportEvent(string eventId, string eventValue)
        {
            if (IsReportImmediately)
            {
                ReportEventImmediately(eventId, eventValue);
            }
            else
            {
                base.ReportEvent(eventId, eventValue);
            }
        }

        public override void ReportEvent<T>(string eventId, T eventValue)
        {
            if (IsReportImmediately)
            {
                this.ReportEventImmediately(eventId, eventValue);
            }
            else
            {
                base.ReportEvent(eventId, eventValue);
            }
        }

        public override void ReportEvent(string eventId, IDictionary<string, object> eventParams)
        {
            if (IsReportImmediately)
            {
                // This virtual call lands on the override below, which runs the name check, so the
                // check is not repeated in this branch.
                ReportEventImmediately(eventId, eventParams);
            }
            else
            {
                if (DebuggingProperties.IsDebug)
                {
                    // The checker throws InvalidOperationException on the first bad name, so such
                    // an event never reaches the queue.
                    EventReportChecker.CheckIsAnyInvalidPropertyName(eventParams);
                }

                base.ReportEvent(eventId, eventParams);
            }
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
}
