// Stand-in for the log-ingestion and event servers: it checks and prints the reports that the library
// posts, and keeps each request it answered for the tests.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace ReportServer
{
    public record AnsweredRequest(string Path, string Body, int StatusCode);

    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new();
        private readonly List<AnsweredRequest> _requests = new();

        public Server(int port, string dataId)
        {
            Host = $"http://127.0.0.1:{port}/";
            DataId = dataId;
            _listener.Prefixes.Add(Host);
        }

        public string Host { get; }

        public string DataId { get; }

        public AnsweredRequest[] Requests
        {
            get
            {
                lock (_requests)
                {
                    return _requests.ToArray();
                }
            }
        }

        /// <summary>
        /// Starts a server on a free port.
        /// </summary>
        public static Server StartOnFreePort(string dataId)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new Server(port, dataId);
            server.Start();
            return server;
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url!.AbsolutePath;
            var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var records = ReadArray(body);
            var (status, code, message) = path switch
            {
                "/grail/api/report/raw" when context.Request.Headers["X-Data-Id"] != DataId => (400, 2, "wrong data id"),
                "/grail/api/report/raw" when records is not { Length: > 0 } => (400, 1, "no records"),
                "/friday/events" when records == null => (400, 1, "not an array of events"),
                "/grail/api/report/raw" or "/friday/events" => (200, 0, "ok"),
                _ => (404, 10, "unknown path")
            };
            if (status == 200)
            {
                foreach (var record in records!)
                {
                    Console.WriteLine($"{path} {JsonSerializer.Serialize(record)}");
                }
            }

            lock (_requests)
            {
                _requests.Add(new AnsweredRequest(path, body, status));
            }

            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            var reply = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { code, message }));
            context.Response.OutputStream.Write(reply);
            context.Response.Close();
        }

        private static JsonElement[] ReadArray(string body)
        {
            try
            {
                using var document = JsonDocument.Parse(body);
                return document.RootElement.ValueKind == JsonValueKind.Array
                    ? document.RootElement.EnumerateArray().Select(element => element.Clone()).ToArray()
                    : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
