/*
 * Declares the contract for sending several kinds of telemetry records to a data service: stream
 * quality, capture parameters and devices, statistics, environment details, IM, flow and
 * exceptions. Initialize supplies the app, source, user and session identifiers. UserId can also
 * be replaced later through its setter. Each Report method returns a Task, and ReportCacheAsync
 * sends whatever the implementation has held back.
 */
using System.Threading.Tasks;
using Sytazo.QOS.Live.Es;

namespace Sytazo.QOS.Live.Interfaces;

/// <summary>
/// ES数据接口
/// </summary>
public interface IEsCollection
{
    /// <summary>
    /// 用户ID
    /// </summary>
    string? UserId { set; get; }

    /// <summary>
    /// 客户程序ID
    /// </summary>
    string? AppId { get; }

    /// <summary>
    /// 事件产生设备
    /// </summary>
    string? Source { get; }

    /// <summary>
    /// 会话ID
    /// </summary>
    string? SessionId { get; }

    /// <summary>
    /// 设备Mac地址
    /// </summary>
    string? MacId { get; }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="appId"></param>
    /// <param name="source"></param>
    /// <param name="uid"></param>
    /// <param name="sid"></param>
    void Initialize(string appId, string source, string uid, string sid);

    /// <summary>
    /// 上报缓存 
    /// </summary>
    /// <returns></returns>
    Task ReportCacheAsync();

    /// <summary>
    /// Every record kind comes as a pair of overloads. One takes the data and an optional tag, and
    /// the other also takes an int level. The meaning and range of the level are left to the
    /// implementation.
    /// </summary>
    Task ReportStreamQualityAsync(EsStreamQualityData qualityData, string tag = null);
    Task ReportStreamQualityAsync(EsStreamQualityData qualityData, int level, string tag = null);
    Task ReportStreamCaptureParamAsync(EsStreamCaptureParamData captureParam, string tag = null);
    Task ReportStreamCaptureParamAsync(EsStreamCaptureParamData captureParam, int level, string tag = null);
    Task ReportStreamCaptureDeviceAsync(EsStreamCaptureDeviceData captureDevice, string tag = null);
    Task ReportStreamCaptureDeviceAsync(EsStreamCaptureDeviceData captureDevice, int level, string tag = null);

    Task ReportStatisticsAsync(EsStatisticsData statisticsData, string tag = null);
    Task ReportStatisticsAsync(EsStatisticsData statisticsData, int level, string tag = null);
    Task ReportEnvironmentDeviceAsync(EsEnvironmentDeviceData deviceData, string tag = null);
    Task ReportEnvironmentDeviceAsync(EsEnvironmentDeviceData deviceData, int level, string tag = null);
    /// <summary>
    /// This is the only report whose data may be omitted, because systemData defaults to null. The
    /// level overload still requires the argument to be passed explicitly.
    /// </summary>
    Task ReportEnvironmentSystemAsync(EsEnvironmentSystemData systemData = null, string tag = null);
    Task ReportEnvironmentSystemAsync(EsEnvironmentSystemData systemData, int level, string tag = null);
    Task ReportEnvironmentVersionAsync(EsEnvironmentVersionData versionData, string tag = null);
    Task ReportEnvironmentVersionAsync(EsEnvironmentVersionData versionData, int level, string tag = null);
    Task ReportIMAsync(EsIMData data, string tag = null);
    Task ReportIMAsync(EsIMData data, int level, string tag = null);
    Task ReportFlowAsync(EsFlowData data, string tag = null);
    Task ReportFlowAsync(EsFlowData data, int level, string tag = null);
    Task ReportExceptionAsync(EsExceptionData data, string tag = null);
    Task ReportExceptionAsync(EsExceptionData data, int level, string tag = null);
}
