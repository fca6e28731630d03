/*
 * Builds the POST for a batch of EsData records and reads the reply, in which a code of 0 marks
 * success.
 */
using System.Runtime.Serialization;
using System.Text;
using Sytazo.Net.Http;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Es
{
    /// <summary>
    /// Es直接上报模式，上报响应数据
    /// </summary>
    [DataContract]
    internal class EsDataResponse : JsonResponse
    {
        /// <summary>
        /// 0-成功；1-数据缺失；2-app_id或data_id有误；3-Token错误；4-数据量过大（10M）；10-未知错误； 
        /// </summary>
        [DataMember(Name = "code")] public int Code { get; set; }

        /// <summary>
        /// 响应消息
        /// </summary>
        [DataMember(Name = "message")] public string Message { get; set; }

        /// <summary>
        /// 是否成功返回
        /// </summary>
        public bool IsSuccess => Code == 0;
    }

    /// <summary>
    /// ES数据上报请求
    /// </summary>
    [DataContract]
    internal class EsDataRequest : JsonRequest
    {
        public EsDataRequest(IList<EsData> logDataList)
        {
            EsDataList = logDataList ?? throw new ArgumentNullException(nameof(logDataList));
            // The path is given without a host, and EsReporter supplies the host on its
            // WebService.
            Url = "grail/api/report/raw";
        }

        public EsDataRequest(EsData logData) : this(new List<EsData>()
        {
            logData
        })
        {
            // The chained constructor has already run with a one-element list, so a null record
            // throws only here.
            logData = logData ?? throw new ArgumentNullException(nameof(logData));
        }

        [DataMember(Name = "EsData")] public IList<EsData> EsDataList { get; }

        public override byte[] GetRequestData()
        {
            // The body is a bare JSON array of the records, so two records give [{...},{...}],
            // encoded as UTF-8.
            var json = JsonConvert.SerializeObject(EsDataList);
            return Encoding.UTF8.GetBytes(json);
        }
    }
}
