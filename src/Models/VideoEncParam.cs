using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 视频编码参数信息
/// </summary>
[JsonObject]
public class VideoEncParam
{
    /// <summary>
    /// 视频实时编码分辨率
    /// </summary>
    [JsonProperty("resolution")]
    [JsonPropertyName("resolution")]
    public string? Resolution { get; set; }

    /// <summary>
    /// 视频实时编码码率
    /// </summary>
    [JsonProperty("bitrate")]
    [JsonPropertyName("bitrate")]
    public uint Bitrate { get; set; }

    /// <summary>
    /// 视频实时编码帧率
    /// </summary>
    [JsonProperty("fps")]
    [JsonPropertyName("fps")]
    public uint Fps { get; set; }
}
