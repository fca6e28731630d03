// Reports a few log records and usage events: dotnet run --project example -- [esHost] [dataId]
using Sytazo.QOS.Live.Es;
using Sytazo.QOS.Live.Models;
using Walterlv.Logging;

var esCollection = new EsCollection(
    args.Length > 1 ? args[1] : "local-data-id", args.Length > 0 ? args[0] : "http://127.0.0.1:5080/", new ConsoleLogger());
esCollection.Initialize("example-app", "pc", "user-1", Guid.NewGuid().ToString("N"));
await esCollection.ReportFlowAsync(new EsFlowData { Event = "join_room", Message = "joined", Params = "room=1" });
await esCollection.ReportExceptionAsync(new EsExceptionData { Type = "IOException", Message = "camera busy" }, 2);
await esCollection.ReportStatisticsAsync(new EsStatisticsData { AppCpu = 12.5, AppMem = 300 });
await esCollection.ReportCacheAsync();

// Events are cached here and sent when the next EventCollection for this app id is created.
var eventCollection = new EventCollection("example-app");
EventCommonProperties.SetProperties("client_version", "1.0.0");
eventCollection.ReportEvent("open_app");
eventCollection.ReportEvent("join_room", new Dictionary<string, object> { ["room_id"] = "1" });
await eventCollection.CacheDataAsync();

internal class ConsoleLogger : ILogger
{
    public void Error(string message) => Console.Error.WriteLine(message);
}
