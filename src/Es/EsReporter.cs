/*
 * Queues EsData records in memory and posts them in batches to the host given at construction,
 * with each request tagged by an X-Data-Id header. ReportAsync queues a record and flushes at
 * once, while DelayedReportAsync queues a record and flushes only once the queue grows past ten.
 * Both go through ReportCacheAsync, which drains the shared queue and puts the batch back on any
 * failure. A flag under a lock lets one flush run at a time, and a call that finds a flush running
 * returns and leaves its record for a later flush.
 */
using System.Collections.Concurrent;
using Sytazo.Net.Http;
using Sytazo.Net.WebServices;
using Walterlv.Logging;

namespace Sytazo.QOS.Live.Es
{
    internal class EsReporter
    {
        /// <summary>
        /// With a threshold of 10 and a strict greater-than test, the eleventh queued record is the
        /// first one to trigger a flush.
        /// </summary>
        private const int DelayedReportCacheCount = 10;
        
        private readonly ConcurrentQueue<EsData> _esDataCache = new();
        /// <summary>
        /// This flag is set and cleared only under _locker, and while it is true, other
        /// ReportCacheAsync calls return without sending.
        /// </summary>
        private bool _isCacheReporting;
        private readonly object _locker = new();
        
        private readonly ILogger _logger;
        private readonly WebService _webService;

        public EsReporter(string dataId, string esHost, ILogger logger)
        {
            _logger = logger;
            _webService = new WebService
            {
                Host = esHost
            };
            // The filter adds the header to every request this WebService sends.
            _webService.AddRequestFilter(new BasicHttpRequestFilter(request =>
            {
                request.HeaderCollection.Add("X-Data-Id", dataId);
            }));
        }
        
        public async Task ReportAsync(EsData data)
        {
            try
            {
                _esDataCache.Enqueue(data);
                await ReportCacheAsync();
            }
            catch (Exception ex)
            {
                var hint = $"Report Data Error;[EsDataReportRequest]\n" +
                           $"Message:{ex}";
                _logger?.Error(hint);
            }
        }

        public async Task DelayedReportAsync(EsData data)
        {
            try
            {
                _esDataCache.Enqueue(data);
                if (_esDataCache.Count > DelayedReportCacheCount)
                {
                    await ReportCacheAsync();
                }
            }
            catch (Exception ex)
            {
                var hint = $"Report Data Error;[EsDataReportRequest]\n" +
                           $"Message:{ex}";
                _logger?.Error(hint);
            }
        }

        public async Task ReportCacheAsync()
        {
            lock (_locker)
            {
                if (_isCacheReporting)
                {
                    return;
                }
                
                _isCacheReporting = true;
            }
            
            var esData = new List<EsData>();
            try
            {
                // Records that other threads queue while this loop runs can join the same batch,
                // and an empty queue still posts an empty list.
                while (_esDataCache.Count > 0 && _esDataCache.TryDequeue(out var data))
                {
                    esData.Add(data);
                }

                var response = await _webService.PostAsync<EsDataResponse>(new EsDataRequest(esData));
                // A failed response or a nonzero code puts the batch back at the tail, behind any
                // records queued during the send.
                if (!response.Success || !response.IsSuccess)
                {
                    foreach (var data in esData)
                    {
                        _esDataCache.Enqueue(data);
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                // A failed post puts the batch back too.
                foreach (var data in esData)
                {
                    _esDataCache.Enqueue(data);
                }

                var hint = $"Report Cache Data Error;[EsDataReportRequest]\n" +
                           $"Message:{ex}";
                _logger?.Error(hint);
            }
            finally
            {
                lock (_locker)
                {
                    // The flag is cleared in finally so that a failed or thrown send never blocks
                    // later flushes.
                    _isCacheReporting = false;
                }
            }
        }
    }
}
