/*
 * Newtonsoft.Json shapes for the records sent through EsReporter: EsData carries the common fields
 * of one record and holds its payload in an object-typed Data property, and the other Es*Data
 * classes are payload shapes that can be placed there. Because Data is typed object, Newtonsoft
 * writes whatever runtime object it holds, while reading it back yields a JToken rather than one
 * of these classes. Each property's JSON key comes from its JsonProperty attribute, not from the
 * C# name, and the keys mix snake_case and camelCase.
 */
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Es
{
    /// <summary>
    /// Holds a type label next to an untyped payload and serializes as an object with the keys type
    /// and data.
    /// </summary>
    [JsonObject]
    public class EsCommonRootData
    {
        [JsonProperty("type")] public string Type { get; set; }

        [JsonProperty("data")] public object Data { get; set; }
    }

    [JsonObject]
    public class EsData
    {
        /// <summary>
        /// The timestamp is kept as text under the key date_time, and this class enforces no format
        /// on it.
        /// </summary>
        [JsonProperty("date_time")] public string DateTime { get; set; }

        [JsonProperty("app_id")] public string AppId { get; set; }

        [JsonProperty("source")] public string Source { get; set; }

        [JsonProperty("sid")] public string Sid { get; set; }

        [JsonProperty("mid")] public string Mid { get; set; }

        [JsonProperty("uid")] public string Uid { get; set; }

        /// <summary>
        /// Level is the only numeric field of EsData, and a missing level key reads as 0.
        /// </summary>
        [JsonProperty("level")] public int Level { get; set; }

        [JsonProperty("tag")] public string Tag { get; set; }

        [JsonProperty("category")] public string Category { get; set; }

        /// <summary>
        /// Any payload set here is serialized with its own runtime properties; for example, an
        /// EsStatisticsData instance appears as a nested object with appCpu, systemCpu, appMem and
        /// systemMem.
        /// </summary>
        [JsonProperty("data")] public object Data { get; set; }
    }

    [JsonObject]
    public class EsEnvironmentDeviceData
    {
        /// <summary>
        /// Each list serializes to a JSON array, and an unset list is written as null because
        /// Newtonsoft includes null values by default.
        /// </summary>
        [JsonProperty("micList")] public List<DeviceInfo> MicList { get; set; }

        [JsonProperty("speakerList")] public List<DeviceInfo> SpeakerList { get; set; }

        [JsonProperty("cameraList")] public List<DeviceInfo> CameraList { get; set; }
        
        [JsonProperty("networkList")] public List<NetworkList> NetworkList { get; set; }
    }

    [JsonObject]
    public class DeviceInfo
    {
        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("id")] public string Id { get; set; }
    }

    [JsonObject]
    public class NetworkList
    {
        [JsonProperty("type")] public string Type { get; set; }

        [JsonProperty("mac")] public string Mac { get; set; }

        /// <summary>
        /// DnsAddresses is a single string, not a list, despite the plural key.
        /// </summary>
        [JsonProperty("dnsAddresses")] public string DnsAddresses { get; set; }

        [JsonProperty("status")] public string Status { get; set; }
    }

    [JsonObject]
    public class EsEnvironmentSystemData
    {
        /// <summary>
        /// All five values are held as strings, so any numbers arrive and leave as text.
        /// </summary>
        [JsonProperty("ram")] public string Ram { get; set; }

        [JsonProperty("x64")] public string X64 { get; set; }

        [JsonProperty("ndp")] public string Ndp { get; set; }

        [JsonProperty("cpu")] public string Cpu { get; set; }

        [JsonProperty("os")] public string Os { get; set; }
    }

    [JsonObject]
    public class EsEnvironmentVersionData
    {
        [JsonProperty("versionInfos")] public List<VersionInfo> VersionInfos { get; set; }
    }

    /// <summary>
    /// VersionInfo has no JsonObject attribute, but its JsonProperty keys still apply.
    /// </summary>
    public class VersionInfo
    {
        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("version")] public string Version { get; set; }
    }

    [JsonObject]
    public class EsExceptionData
    {
        [JsonProperty("type")] public string Type { get; set; }

        [JsonProperty("type2")] public string Type2 { get; set; }

        [JsonProperty("type3")] public string Type3 { get; set; }

        [JsonProperty("message")] public string Message { get; set; }

        [JsonProperty("stacktrace")] public string Stacktrace { get; set; }
    }

    [JsonObject]
    public class EsFlowData
    {
        [JsonProperty("event")] public string Event { get; set; }

        [JsonProperty("message")] public string Message { get; set; }

        [JsonProperty("params")] public string Params { get; set; }
    }

    [JsonObject]
    public class EsIMData
    {
        [JsonProperty("type")] public string Type { get; set; }

        [JsonProperty("action")] public string Action { get; set; }

        [JsonProperty("content")] public string Content { get; set; }
    }

    [JsonObject]
    public class EsStatisticsData
    {
        [JsonProperty("appCpu")] public double AppCpu { get; set; }

        [JsonProperty("systemCpu")] public double SystemCpu { get; set; }

        [JsonProperty("appMem")] public double AppMem { get; set; }

        [JsonProperty("systemMem")] public double SystemMem { get; set; }
    }

    [JsonObject]
    public class EsStreamCaptureDeviceData
    {
        /// <summary>
        /// The JSON key id maps to StreamId here and to DeviceId in Device, so the same key names
        /// different things depending on the class.
        /// </summary>
        [JsonProperty("id")] public string StreamId { get; set; }

        [JsonProperty("audioDevice")] public List<AudioDevice> AudioDevice { get; set; }


        [JsonProperty("videoDevice")] public List<VideoDevice> VideoDevice { get; set; }
    }

    /// <summary>
    /// Device is abstract, so the lists are typed with VideoDevice or AudioDevice, and a
    /// VideoDevice carries only the id, name and type inherited from here.
    /// </summary>
    [JsonObject]
    public abstract class Device
    {
        [JsonProperty("id")] public string DeviceId { get; set; }

        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("type")] public string Type { get; set; }
    }

    [JsonObject]
    public class VideoDevice : Device
    {
    }

    [JsonObject]
    public class AudioDevice : Device
    {
        /// <summary>
        /// Volume and mute state exist only on audio devices.
        /// </summary>
        [JsonProperty("volume")] public double Volume { get; set; }

        [JsonProperty("isMute")] public bool IsMute { get; set; }
    }

    [JsonObject]
    public class EsStreamCaptureParamData
    {
        [JsonProperty("id")] public string StreamId { get; set; }

        [JsonProperty("captureParam")] public CaptureParam CaptureParam { get; set; }
    }

    [JsonObject]
    public class CaptureParam
    {
        [JsonProperty("captureRect")] public CaptureRect CaptureRect { get; set; }

        [JsonProperty("videoEncParam")] public VideoEncParam VideoEncParam { get; set; }

        [JsonProperty("audioEncParam")] public AudioEncParam AudioEncParam { get; set; }
    }

    [JsonObject]
    public class CaptureRect
    {
        /// <summary>
        /// The rectangle is stored as four edge coordinates rather than as a position and a size.
        /// </summary>
        [JsonProperty("left")] public int Left { get; set; }

        [JsonProperty("top")] public int Top { get; set; }

        [JsonProperty("right")] public int Right { get; set; }

        [JsonProperty("bottom")] public int Bottom { get; set; }
    }

    [JsonObject]
    public class VideoEncParam
    {
        [JsonProperty("resolution")] public string Resolution { get; set; }

        /// <summary>
        /// Bitrate and Fps are unsigned, so a negative JSON number cannot be read into them.
        /// </summary>
        [JsonProperty("bitrate")] public uint Bitrate { get; set; }

        [JsonProperty("fps")] public uint Fps { get; set; }
    }

    [JsonObject]
    public class AudioEncParam
    {
        [JsonProperty("bitrate")] public uint Bitrate { get; set; }

        [JsonProperty("sampleRate")] public uint SampleRate { get; set; }

        [JsonProperty("bitsPerSample")] public uint BitsPerSample { get; set; }
    }

    [JsonObject]
    public class EsStreamQualityData
    {
        [JsonProperty("upStreams")] public List<UpStream> UpStreams { get; set; }

        [JsonProperty("downStreams")] public List<DownStream> DownStreams { get; set; }
    }

    [JsonObject]
    public class UpStream
    {
        [JsonProperty("id")] public string Id { get; set; }

        /// <summary>
        /// UpStream measures rtt and loss as doubles and reuses the encoder parameter classes for
        /// the live encoding values.
        /// </summary>
        [JsonProperty("rtt")] public double Rtt { get; set; }

        [JsonProperty("loss")] public double Loss { get; set; }

        [JsonProperty("quality")] public string Quality { get; set; }

        [JsonProperty("videoRealTimeEnc")] public VideoEncParam VideoRealTimeEnc { get; set; }

        [JsonProperty("audioRealTimeEnc")] public AudioEncParam AudioRealTimeEnc { get; set; }
    }

    [JsonObject]
    public class DownStream
    {
        [JsonProperty("id")] public string Id { get; set; }

        /// <summary>
        /// DownStream uses nullable ints, so an unset rtt, loss or bitrate is written as null
        /// rather than 0, unlike the doubles in UpStream.
        /// </summary>
        [JsonProperty("rtt")] public int? Rtt { get; set; }

        [JsonProperty("loss")] public int? Loss { get; set; }

        [JsonProperty("bitrate")] public int? Bitrate { get; set; }

        [JsonProperty("quality")] public string Quality { get; set; }
    }
}
