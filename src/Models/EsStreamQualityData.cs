using System.Collections.Generic;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 端到端 ES（数据服务）上报直播医疗端到端 - 码流质量数据
/// </summary>
[JsonObject]
public class EsStreamQualityData
{
    /// <summary>
    /// 上行码流列表
    /// </summary>
    [JsonProperty("upStreams")]
    [JsonPropertyName("upStreams")]
    public List<UpStream>? UpStreams { get; set; }

    /// <summary>
    /// 下行码流列表
    /// </summary>
    [JsonProperty("downStreams")]
    [JsonPropertyName("downStreams")]
    public List<DownStream>? DownStreams { get; set; }
}
