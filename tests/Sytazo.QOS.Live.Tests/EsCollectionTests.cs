/*
 * Runs EsCollection against a ReportServer on a free port and checks the JSON batches that server
 * answered. CreateCollection sets fixed ids, and Batches parses each answered body as an array.
 * The tests cover the record shape and the type wrapper of stream reports. They also check that
 * delayed reports are held until the eleventh one or ReportCacheAsync, and that batches that were
 * refused or could not be sent are posted again.
 */
using Newtonsoft.Json.Linq;
using ReportServer;
using Sytazo.QOS.Live.Es;

namespace Sytazo.QOS.Live.Tests;

public class EsCollectionTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own server and port, and
    /// Dispose closes it.
    /// </summary>
    private readonly Server _server = Server.StartOnFreePort("data-id");

    public void Dispose() => _server.Dispose();

    private EsCollection CreateCollection(string dataId = "data-id")
    {
        // A dataId other than the server's makes every post come back as 400 with code 2.
        var collection = new EsCollection(dataId, _server.Host, null);
        collection.Initialize("app", "pc", "user", "session");
        return collection;
    }

    /// <summary>
    /// Batches come in the order the server answered them. A body that is not a JSON array makes
    /// JArray.Parse throw.
    /// </summary>
    private JArray[] Batches() => _server.Requests.Select(request => JArray.Parse(request.Body)).ToArray();

    [Fact]
    public async Task ImmediateReportSendsOneRecordWithEveryField()
    {
        var collection = CreateCollection();
        await collection.ReportFlowAsync(new EsFlowData { Event = "join", Message = "joined", Params = "room=1" }, 3, "live");

        var record = (JObject)Assert.Single(Assert.Single(Batches()));
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$", (string)record["date_time"]);
        // The timestamp changes with each run, so it is checked by pattern and then removed before
        // the exact comparison.
        record.Remove("date_time");
        var expected = JObject.FromObject(new
        {
            app_id = "app", source = "pc", sid = "session", mid = collection.MacId, uid = "user", level = 3, tag = "live",
            category = "flow", data = new { @event = "join", message = "joined", @params = "room=1" }
        });
        Assert.True(JToken.DeepEquals(expected, record), record.ToString());
    }

    [Fact]
    public async Task StreamReportIsWrappedWithItsType()
    {
        await CreateCollection().ReportStreamCaptureParamAsync(new EsStreamCaptureParamData { StreamId = "s1" });

        var record = Assert.Single(Assert.Single(Batches()));
        // The capture param's StreamId shows up as id inside the inner data object.
        Assert.Equal(("stream", EsCollection.DefaultLevel, "captureParam", "s1"),
            ((string)record["category"], (int)record["level"], (string)record["data"]["type"], (string)record["data"]["data"]["id"]));
    }

    [Fact]
    public async Task DelayedReportsWaitForTheEleventhOrReportCache()
    {
        var collection = CreateCollection();
        for (var i = 0; i < 10; i++)
        {
            await collection.ReportStatisticsAsync(new EsStatisticsData { AppCpu = i });
        }

        // Ten delayed records cause no request. The eleventh posts all eleven in one batch, in the
        // order they were reported.
        Assert.Empty(_server.Requests);
        await collection.ReportStatisticsAsync(new EsStatisticsData { AppCpu = 10 });
        Assert.Equal(Enumerable.Range(0, 11), Assert.Single(Batches()).Select(record => (int)record["data"]["appCpu"]));

        // A quality report is delayed too, so the request count stays at one until
        // ReportCacheAsync posts it as a second batch holding only that record.
        await collection.ReportStreamQualityAsync(new EsStreamQualityData());
        Assert.Single(_server.Requests);
        await collection.ReportCacheAsync();
        Assert.Equal("quality", (string)Assert.Single(Batches()[1])["data"]["type"]);
    }

    [Fact]
    public async Task RefusedBatchIsPostedAgainByReportCache()
    {
        var collection = CreateCollection("wrong-id");
        await collection.ReportFlowAsync(new EsFlowData { Event = "join" });
        await collection.ReportCacheAsync();

        // The server refuses the first post because of the wrong data id. ReportCacheAsync then
        // posts the same single record again, and that post is refused too.
        Assert.Equal(new[] { 400, 400 }, _server.Requests.Select(request => request.StatusCode));
        Assert.All(Batches(), batch => Assert.Equal("join", (string)Assert.Single(batch)["data"]["event"]));
    }

    [Fact]
    public async Task BatchIsKeptWhenThePostFails()
    {
        var port = new Uri(_server.Host).Port;
        // With the listener closed the post cannot connect. A new server on the same port then
        // receives the kept record from ReportCacheAsync.
        _server.Dispose();
        var collection = CreateCollection();
        await collection.ReportFlowAsync(new EsFlowData { Event = "join" });

        using var server = new Server(port, "data-id");
        server.Start();
        await collection.ReportCacheAsync();
        Assert.Equal("join", (string)Assert.Single(JArray.Parse(Assert.Single(server.Requests).Body))["data"]["event"]);
    }
}
