/*
 * Holds one uplink stream's transport measurements together with its real-time video and audio
 * encoding settings, under JSON keys that both serializers honour.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// Rtt and Loss are plain doubles, so an unset value serializes as 0, unlike DownStream's nullable
/// ints. Either encoder parameter object may be null.
/// </summary>
[JsonObject]
public class UpStream
{
    [JsonProperty("id")]
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// 码流传输 RTT
    /// </summary>
    [JsonProperty("rtt")]
    [JsonPropertyName("rtt")]
    public double Rtt { get; set; }

    /// <summary>
    /// 码流传输丢包率
    /// </summary>
    [JsonProperty("loss")]
    [JsonPropertyName("loss")]
    public double Loss { get; set; }

    /// <summary>
    /// TV 端实时编码码流质量等级
    /// </summary>
    [JsonProperty("quality")]
    [JsonPropertyName("quality")]
    public string? Quality { get; set; }

    /// <summary>
    /// 视频编码参数
    /// </summary>
    [JsonProperty("videoRealTimeEnc")]
    [JsonPropertyName("videoRealTimeEnc")]
    public VideoEncParam? VideoRealTimeEnc { get; set; }

    /// <summary>
    /// 音频编码参数
    /// </summary>
    [JsonProperty("audioRealTimeEnc")]
    [JsonPropertyName("audioRealTimeEnc")]
    public AudioEncParam? AudioRealTimeEnc { get; set; }
}
