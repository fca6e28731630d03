// Stand-in for the maker's event-service client, Sytazo.Net.WebServices.EventReport (not served here):
// it queues events in memory, caches them in a file in the temp folder and sends them through the
// stand-in WebService to the host in FRIDAY_HOST.
using System.Collections.Concurrent;
using System.Text;
using Newtonsoft.Json;
using Sytazo.Net.Http;

namespace Sytazo.Net.WebServices.EventReport
{
    public interface IEventCommonPropertiesProvider
    {
        IDictionary<string, object> BuildCommonProperties();

        IDictionary<string, object> FilterCommonProperties(IDictionary<string, object> commonProperties);
    }

    public class EventReporter
    {
        /// <summary>
        /// Shared by all reporters, since those of one app id share its cache file.
        /// </summary>
        private static readonly SemaphoreSlim CacheLock = new(1, 1);

        private readonly string _appId;
        private readonly IEventCommonPropertiesProvider _commonPropertiesProvider;
        private readonly string _cacheFile;
        private readonly ConcurrentQueue<string> _events = new();
        private readonly WebService _webService = new()
        {
            Host = Environment.GetEnvironmentVariable("FRIDAY_HOST") ?? "http://127.0.0.1:5080/"
        };

        public EventReporter(string appId, IEventCommonPropertiesProvider commonPropertiesProvider)
        {
            _appId = appId;
            _commonPropertiesProvider = commonPropertiesProvider;
            _cacheFile = Path.Combine(Path.GetTempPath(), $"friday-events-{appId}.jsonl");
        }

        public virtual void ReportEvent(string eventId) => _events.Enqueue(CreateEvent(eventId, null));

        public virtual void ReportEvent(string eventId, string eventValue) => _events.Enqueue(CreateEvent(eventId, Value(eventValue)));

        public virtual void ReportEvent<T>(string eventId, T eventValue) => _events.Enqueue(CreateEvent(eventId, Value(eventValue)));

        public virtual void ReportEvent(string eventId, IDictionary<string, object> eventParams) => _events.Enqueue(CreateEvent(eventId, eventParams));

        public void ReportEventImmediately(string eventId) => Send(CreateEvent(eventId, null));

        public void ReportEventImmediately(string eventId, string eventValue) => Send(CreateEvent(eventId, Value(eventValue)));

        public void ReportEventImmediately<T>(string eventId, T eventValue) => Send(CreateEvent(eventId, Value(eventValue)));

        public virtual void ReportEventImmediately(string eventId, IDictionary<string, object> eventParams) => Send(CreateEvent(eventId, eventParams));

        /// <summary>
        /// Adds the queued events to the app id's cache file.
        /// </summary>
        public async Task CacheDataAsync()
        {
            await CacheLock.WaitAsync();
            try
            {
                var lines = new List<string>();
                while (_events.TryDequeue(out var line))
                {
                    lines.Add(line);
                }

                await File.AppendAllLinesAsync(_cacheFile, lines);
            }
            finally
            {
                CacheLock.Release();
            }
        }

        /// <summary>
        /// Sends the cache file's events in one request and deletes the file once the server accepts them.
        /// </summary>
        public async Task FlushCacheDataAsync()
        {
            await CacheLock.WaitAsync();
            try
            {
                if (!File.Exists(_cacheFile))
                {
                    return;
                }

                var response = await _webService.PostAsync<JsonResponse>(new EventsRequest(await File.ReadAllLinesAsync(_cacheFile)));
                if (response.Success)
                {
                    File.Delete(_cacheFile);
                }
            }
            finally
            {
                CacheLock.Release();
            }
        }

        private static Dictionary<string, object> Value(object value) => new() { ["value"] = value };

        private string CreateEvent(string eventId, IDictionary<string, object> eventParams)
        {
            var properties = new Dictionary<string, object>(
                _commonPropertiesProvider.FilterCommonProperties(_commonPropertiesProvider.BuildCommonProperties()));
            foreach (var pair in eventParams ?? new Dictionary<string, object>())
            {
                properties[pair.Key] = pair.Value;
            }

            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                ["app_id"] = _appId,
                ["event_id"] = eventId,
                ["time"] = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                ["properties"] = properties
            });
        }

        /// <summary>
        /// Sends one event as a batch of its own, and queues it where that fails.
        /// </summary>
        private void Send(string line)
        {
            _webService.PostAsync<JsonResponse>(new EventsRequest(new[] { line })).ContinueWith(task =>
            {
                if (!task.IsCompletedSuccessfully || !task.Result.Success)
                {
                    _events.Enqueue(line);
                }
            });
        }

        private class EventsRequest : JsonRequest
        {
            private readonly string _body;

            public EventsRequest(IEnumerable<string> events)
            {
                _body = "[" + string.Join(",", events) + "]";
                Url = "friday/events";
            }

            public override byte[] GetRequestData() => Encoding.UTF8.GetBytes(_body);
        }
    }
}
