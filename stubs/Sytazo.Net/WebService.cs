// Stand-in for the maker's Sytazo.Net.WebServices.WebService (not served here): posts JSON requests
// through HttpClient and reads the replies with Newtonsoft.Json.
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Sytazo.Net.Http;

namespace Sytazo.Net.WebServices
{
    public class WebService
    {
        private static readonly HttpClient HttpClient = new();

        private readonly List<BasicHttpRequestFilter> _filters = new();

        public string Host { get; set; }

        public void AddRequestFilter(BasicHttpRequestFilter filter)
        {
            _filters.Add(filter);
        }

        /// <summary>
        /// Throws where the host can't be reached.
        /// </summary>
        public async Task<TResponse> PostAsync<TResponse>(JsonRequest request) where TResponse : JsonResponse, new()
        {
            foreach (var filter in _filters)
            {
                filter.Apply(request);
            }

            using var message = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(Host), request.Url));
            message.Content = new ByteArrayContent(request.GetRequestData());
            message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            foreach (var header in request.HeaderCollection)
            {
                message.Headers.Add(header.Key, header.Value);
            }

            using var reply = await HttpClient.SendAsync(message);
            var response = JsonConvert.DeserializeObject<TResponse>(await reply.Content.ReadAsStringAsync()) ?? new TResponse();
            response.Success = reply.IsSuccessStatusCode;
            return response;
        }
    }
}
