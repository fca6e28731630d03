using Newtonsoft.Json.Linq;
using ReportServer;
using Sytazo.QOS.Live.Models;

namespace Sytazo.QOS.Live.Tests;

public class EventCollectionTests : IDisposable
{
    private readonly Server _server = Server.StartOnFreePort("data-id");
    private readonly string _appId = Guid.NewGuid().ToString("N");

    public EventCollectionTests()
    {
        Environment.SetEnvironmentVariable("FRIDAY_HOST", _server.Host);
    }

    public void Dispose() => _server.Dispose();

    /// <summary>
    /// Creates the next collection for the app id and waits for the events that it sends from the cache.
    /// </summary>
    private async Task<JArray> SentFromCacheAsync()
    {
        _ = new EventCollection(_appId);
        for (var wait = 0; wait < 100 && _server.Requests.Length == 0; wait++)
        {
            await Task.Delay(50);
        }

        return JArray.Parse(Assert.Single(_server.Requests).Body);
    }

    [Fact]
    public async Task CachedEventsReachTheServerWithCommonProperties()
    {
        EventCommonProperties.SetProperties("client_version", "1.0");
        EventCommonProperties.SetProperties("room_id", "common");
        var collection = new EventCollection(_appId);
        collection.ReportEvent("enter_room", new Dictionary<string, object> { ["room_id"] = "r1", ["user_role"] = "host" });
        EventCommonProperties.RemoveProperty("client_version");
        collection.ReportEvent("leave_room");
        await collection.CacheDataAsync();
        EventCommonProperties.RemoveProperty("room_id");

        var events = await SentFromCacheAsync();
        Assert.Equal(new[] { "enter_room", "leave_room" }, events.Select(e => (string)e["event_id"]));
        Assert.All(events, e => Assert.Equal(_appId, (string)e["app_id"]));
        Assert.True(JToken.DeepEquals(JObject.FromObject(new { client_version = "1.0", room_id = "r1", user_role = "host" }), events[0]["properties"]));
        Assert.True(JToken.DeepEquals(JObject.FromObject(new { room_id = "common" }), events[1]["properties"]));
    }

#if DEBUG
    [Fact]
    public async Task BadPropertyNamesThrowAndQueueNothing()
    {
        var collection = new EventCollection(_appId);
        foreach (var name in new[] { "", " user_id", "userid", "a_b" })
        {
            Assert.Throws<InvalidOperationException>(() => collection.ReportEvent("bad", new Dictionary<string, object> { [name] = 1 }));
        }

        collection.ReportEvent("good", new Dictionary<string, object> { ["user_id"] = 1 });
        await collection.CacheDataAsync();

        Assert.Equal("good", (string)Assert.Single(await SentFromCacheAsync())["event_id"]);
    }
#endif
}
