using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 采集区域参数信息
/// </summary>
[JsonObject]
public class CaptureRect
{
    /// <summary>
    /// 左侧边缘 X 坐标
    /// </summary>
    [JsonProperty("left")]
    [JsonPropertyName("left")]
    public int Left { get; set; }

    /// <summary>
    /// 上侧边缘 Y 坐标
    /// </summary>
    [JsonProperty("top")]
    [JsonPropertyName("top")]
    public int Top { get; set; }

    /// <summary>
    /// 右侧边缘 X 坐标
    /// </summary>
    [JsonProperty("right")]
    [JsonPropertyName("right")]
    public int Right { get; set; }

    /// <summary>
    /// 下侧边缘 Y 坐标
    /// </summary>
    [JsonProperty("bottom")]
    [JsonPropertyName("bottom")]
    public int Bottom { get; set; }
}
