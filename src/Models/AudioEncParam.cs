using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 音频编码参数信息
/// </summary>
[JsonObject]
public class AudioEncParam
{
    /// <summary>
    /// 音频实时编码码率
    /// </summary>
    [JsonProperty("bitrate")]
    [JsonPropertyName("bitrate")]
    public uint Bitrate { get; set; }

    /// <summary>
    /// 音频实时编码采样率
    /// </summary>
    [JsonProperty("sampleRate")]
    [JsonPropertyName("sampleRate")]
    public uint SampleRate { get; set; }

    /// <summary>
    /// 音频采样位深
    /// </summary>
    [JsonProperty("bitsPerSample")]
    [JsonPropertyName("bitsPerSample")]
    public uint BitsPerSample { get; set; }
}
