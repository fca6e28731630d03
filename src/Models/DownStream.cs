/*
 * Holds one downlink stream's transport measurements under lowercase JSON keys that
 * Newtonsoft.Json and System.Text.Json both honour.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// Every metric here is a nullable int, whereas UpStream uses plain doubles, so an unmeasured value
/// serializes as null rather than 0.
/// </summary>
[JsonObject]
public class DownStream
{
    [JsonProperty("id")]
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// 码流传输 RTT
    /// </summary>
    [JsonProperty("rtt")]
    [JsonPropertyName("rtt")]
    public int? Rtt { get; set; }

    /// <summary>
    /// 码流传输丢包率
    /// </summary>
    [JsonProperty("loss")]
    [JsonPropertyName("loss")]
    public int? Loss { get; set; }

    /// <summary>
    /// 码流传输可用带宽
    /// </summary>
    [JsonProperty("bitrate")]
    [JsonPropertyName("bitrate")]
    public int? Bitrate { get; set; }

    /// <summary>
    /// TV 端实时编码码流质量等级
    /// </summary>
    [JsonProperty("quality")]
    [JsonPropertyName("quality")]
    public string? Quality { get; set; }
}
