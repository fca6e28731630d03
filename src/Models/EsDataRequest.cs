/*
 * Defines a request that posts a list of EsData records to a relative report path, and a response
 * whose code of 0 means success.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Sytazo.Net.Http;
using Sytazo.QOS.Live.Es;
using Newtonsoft.Json;

namespace Sytazo.QOS.Live.Models;

[DataContract]
internal class EsDataResponse : JsonResponse
{
    [DataMember(Name = "code")]
    public int Code { get; set; }

    [DataMember(Name = "message")]
    public string Message { get; set; }

    public bool IsSuccess => Code == 0;
}

[DataContract]
internal class EsDataRequest : JsonRequest
{
    public EsDataRequest(IList<EsData> logDataList)
    {
        // A null list is rejected before the URL is assigned.
        EsDataList = logDataList ?? throw new ArgumentNullException(nameof(logDataList));

        Url = "grail/api/report/raw";
    }

    public EsDataRequest(EsData logData)
        : this(new List<EsData>() { logData })
    {
        // The chained constructor has already received a non-null one-element list, so a null
        // record is caught only by this check.
        if (logData == null) throw new ArgumentNullException(nameof(logData));
    }

    [DataMember(Name = "EsData")]
    public IList<EsData> EsDataList { get; }

    public override byte[] GetRequestData()
    {
        // The body is the bare JSON array of records, because the DataMember name has no effect on
        // this Newtonsoft.Json call.
        var json = JsonConvert.SerializeObject(EsDataList);
        return Encoding.UTF8.GetBytes(json);
    }
}
