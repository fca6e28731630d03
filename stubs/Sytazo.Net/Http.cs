// Stand-in for the maker's Sytazo.Net.Http (not served here): the request, reply and filter types that
// the library uses with the stand-in WebService.
namespace Sytazo.Net.Http
{
    /// <summary>
    /// A request with a JSON body, posted to Url relative to the WebService's host.
    /// </summary>
    public abstract class JsonRequest
    {
        public string Url { get; set; }

        public Dictionary<string, string> HeaderCollection { get; } = new();

        public abstract byte[] GetRequestData();
    }

    /// <summary>
    /// A reply read from a JSON body; Success tells whether the HTTP status was a success.
    /// </summary>
    public class JsonResponse
    {
        public bool Success { get; internal set; }
    }

    /// <summary>
    /// Runs its action on each request before the WebService sends it.
    /// </summary>
    public class BasicHttpRequestFilter
    {
        private readonly Action<JsonRequest> _action;

        public BasicHttpRequestFilter(Action<JsonRequest> action)
        {
            _action = action;
        }

        internal void Apply(JsonRequest request)
        {
            _action(request);
        }
    }
}
