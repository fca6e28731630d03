/*
 * Builds one log record per report call and hands it to an EsReporter, which posts records under
 * the given data id to the log-ingestion host. Each record carries the app, source, session and
 * user ids from the last Initialize call, the MAC address found at construction, a local
 * timestamp, a level and an optional tag. Stream and environment payloads are wrapped with a type
 * name in EsCommonRootData, while statistics, IM, flow and exception payloads go in bare. Stream
 * quality and statistics take the reporter's delayed path, and every other category takes its
 * immediate one.
 */
using System.Net.NetworkInformation;
using Sytazo.QOS.Live.Interfaces;
using Walterlv.Logging;

namespace Sytazo.QOS.Live.Es
{
    /// <summary>
    /// Reports log records to the log-ingestion service; each record carries the ids set by Initialize.
    /// </summary>
    public class EsCollection : IEsCollection
    {
        /// <summary>
        /// The level of the overloads that take none.
        /// </summary>
        public const int DefaultLevel = 0;

        /// <summary>
        /// Owns all posting: every report method ends in either its ReportAsync or its
        /// DelayedReportAsync.
        /// </summary>
        private readonly EsReporter _esReporter;

        public EsCollection(string dataId, string esHost, ILogger logger)
        {
            _esReporter = new EsReporter(dataId, esHost, logger);
            // Picks the first interface that is up and not loopback, in the order the system lists
            // them, and leaves MacId null when there is none. PhysicalAddress.ToString gives the
            // bytes as hex digits with no separators. The address is read only here, so a later
            // network change is not seen.
            MacId = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up &&
                                                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ?.GetPhysicalAddress().ToString();
        }

        /// <summary>
        /// Unlike the other ids, this one can be changed after Initialize. Each record reads it
        /// when the record is built, so a change affects only later reports.
        /// </summary>
        public string UserId { get; set; }

        public string AppId { get; private set; }

        public string Source { get; private set; }

        public string SessionId { get; private set; }

        public string MacId { get; }

        /// <summary>
        /// Call this before reporting, because nothing else sets these ids and records built
        /// earlier carry null for them.
        /// </summary>
        public void Initialize(string appId, string source, string uid, string sid)
        {
            AppId = appId;
            Source = source;
            UserId = uid;
            SessionId = sid;
        }

        public Task ReportCacheAsync() => _esReporter.ReportCacheAsync();

        /// <summary>
        /// Overloads without a level pass DefaultLevel, and the tag defaults to null in both forms.
        /// </summary>
        public Task ReportStreamQualityAsync(EsStreamQualityData qualityData, string tag = null) =>
            ReportStreamQualityAsync(qualityData, DefaultLevel, tag);

        /// <summary>
        /// Delayed. As EsCollectionTests expects, this record is held until an eleventh held record
        /// arrives or ReportCacheAsync runs.
        /// </summary>
        public Task ReportStreamQualityAsync(EsStreamQualityData qualityData, int level, string tag = null) =>
            _esReporter.DelayedReportAsync(CreateData("stream", new EsCommonRootData { Type = "quality", Data = qualityData }, level, tag));

        public Task ReportStreamCaptureParamAsync(EsStreamCaptureParamData captureParam, string tag = null) =>
            ReportStreamCaptureParamAsync(captureParam, DefaultLevel, tag);

        public Task ReportStreamCaptureParamAsync(EsStreamCaptureParamData captureParam, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("stream", new EsCommonRootData { Type = "captureParam", Data = captureParam }, level, tag));

        public Task ReportStreamCaptureDeviceAsync(EsStreamCaptureDeviceData captureDevice, string tag = null) =>
            ReportStreamCaptureDeviceAsync(captureDevice, DefaultLevel, tag);

        public Task ReportStreamCaptureDeviceAsync(EsStreamCaptureDeviceData captureDevice, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("stream", new EsCommonRootData { Type = "captureDevice", Data = captureDevice }, level, tag));

        public Task ReportStatisticsAsync(EsStatisticsData statisticsData, string tag = null) =>
            ReportStatisticsAsync(statisticsData, DefaultLevel, tag);

        public Task ReportStatisticsAsync(EsStatisticsData statisticsData, int level, string tag = null) =>
            _esReporter.DelayedReportAsync(CreateData("statistics", statisticsData, level, tag));

        public Task ReportEnvironmentDeviceAsync(EsEnvironmentDeviceData deviceData, string tag = null) =>
            ReportEnvironmentDeviceAsync(deviceData, DefaultLevel, tag);

        public Task ReportEnvironmentDeviceAsync(EsEnvironmentDeviceData deviceData, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("environment", new EsCommonRootData { Type = "device", Data = deviceData }, level, tag));

        /// <summary>
        /// systemData may be left out. The record is then still sent, wrapped with type system and
        /// a null Data.
        /// </summary>
        public Task ReportEnvironmentSystemAsync(EsEnvironmentSystemData systemData = null, string tag = null) =>
            ReportEnvironmentSystemAsync(systemData, DefaultLevel, tag);

        public Task ReportEnvironmentSystemAsync(EsEnvironmentSystemData systemData, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("environment", new EsCommonRootData { Type = "system", Data = systemData }, level, tag));

        public Task ReportEnvironmentVersionAsync(EsEnvironmentVersionData versionData, string tag = null) =>
            ReportEnvironmentVersionAsync(versionData, DefaultLevel, tag);

        public Task ReportEnvironmentVersionAsync(EsEnvironmentVersionData versionData, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("environment", new EsCommonRootData { Type = "version", Data = versionData }, level, tag));

        public Task ReportIMAsync(EsIMData data, string tag = null) => ReportIMAsync(data, DefaultLevel, tag);

        public Task ReportIMAsync(EsIMData data, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("im", data, level, tag));

        public Task ReportFlowAsync(EsFlowData data, string tag = null) => ReportFlowAsync(data, DefaultLevel, tag);

        public Task ReportFlowAsync(EsFlowData data, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("flow", data, level, tag));

        public Task ReportExceptionAsync(EsExceptionData data, string tag = null) => ReportExceptionAsync(data, DefaultLevel, tag);

        public Task ReportExceptionAsync(EsExceptionData data, int level, string tag = null) =>
            _esReporter.ReportAsync(CreateData("exception", data, level, tag));

        /// <summary>
        /// Ids are read at call time, not cached. The time is local, to the millisecond, with no
        /// offset.
        /// </summary>
        private EsData CreateData(string category, object data, int level, string tag)
        {
            return new EsData
            {
                DateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                AppId = AppId,
                Source = Source,
                Sid = SessionId,
                Mid = MacId,
                Uid = UserId,
                Level = level,
                Tag = tag,
                Category = category,
                Data = data
            };
        }
    }
}
