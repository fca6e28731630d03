using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sytazo.QOS.Live.Interfaces;

/// <summary>
/// 埋点接口
/// </summary>
public interface IEventCollection 
{
    /// <summary>
    /// 缓存数据
    /// </summary>
    /// <returns></returns>
    Task CacheDataAsync();

    /// <summary>
    /// 上报事件
    /// </summary>
    /// <param name="eventId"></param>
    void ReportEvent(string eventId);

    /// <summary>
    /// 上报事件
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="eventParams"></param>
    void ReportEvent(string eventId, IDictionary<string, object> eventParams);
}
