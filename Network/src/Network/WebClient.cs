/*
 * Sends HTTP GET and POST requests described by a WebRequest without waiting for them, and reports
 * each outcome through an optional callback that receives a success flag and the response body.
 * Both methods take a fresh client from one shared HttpClientFactory and copy the request's
 * timeout, headers and authorization onto it. They start the request and return at once. The
 * continuation passes the callback to Singleton<MessageLooper>.Instance.Post; on failure it first
 * logs any exception and then calls the callback with false and null. The client is disposed when
 * the continuation ends, or immediately if setup throws.
 */
using Common;
using HttpClientFactoryLite;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Network
{
    public static class WebClient
    {
        /// <summary>
        /// Shared by all calls; each request creates its own client from it and disposes that
        /// client itself.
        /// </summary>
        private static readonly HttpClientFactory _httpClientFactory = new HttpClientFactory();

        public static void Get(WebRequest request, Action<bool, string> completed = null)
        {
            var httpClient = _httpClientFactory.CreateClient(string.Empty);
            try
            {
                // Timeout is in seconds, so 15 gives a 15 second limit; a value of 0 or less keeps
                // the client's default.
                if (request.Timeout > 0)
                    httpClient.Timeout = TimeSpan.FromSeconds(request.Timeout);
                if (request.Headers != null)
                {
                    foreach (var h in request.Headers)
                    {
                        // Headers go into this client's defaults, which affect only this request
                        // because the client is never reused. Add throws for a name it rejects,
                        // which sends control to the catch below.
                        httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                    }
                }
                if (!string.IsNullOrEmpty(request.AuthorizationScheme))
                {
                    // Set only when a scheme is given, so a request with scheme Bearer and value
                    // xyz sends Authorization: Bearer xyz.
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(request.AuthorizationScheme, request.AuthorizationValue);
                }
                httpClient.GetStringAsync(request.Url).ContinueWith(task =>
                {
                    try
                    {
                        // Every other status counts as failure. That includes Canceled, which a
                        // timeout produces; its Exception is null, so nothing is logged for it.
                        if (task.Status == TaskStatus.RanToCompletion)
                        {
                            // task.Result is read inside the posted delegate; the task has already
                            // finished, so this does not block.
                            Singleton<MessageLooper>.Instance.Post(() => completed?.Invoke(true, task.Result));
                        }
                        else
                        {
                            Singleton<MessageLooper>.Instance.Post(() =>
                            {
                                if (task.Exception != null)
                                {
                                    Singleton<Logger>.Instance.LogException(task.Exception);
                                }
                                completed?.Invoke(false, null);
                            });
                        }
                    }
                    finally
                    {
                        // Runs on every outcome, once the callback has been handed to Post.
                        httpClient.Dispose();
                    }
                });
            }
            catch
            {
                // Reached by exceptions thrown synchronously while preparing or starting the
                // request. Here the callback is called directly on the calling thread instead of
                // through Post.
                httpClient.Dispose();
                completed?.Invoke(false, null);
            }
        }

        /// <summary>
        /// Follows the same flow as Get, but the body comes from RequestData with ContentType and
        /// goes through PostStringAsync.
        /// </summary>
        public static void Post(WebRequest request, Action<bool, string> completed = null)
        {
            var httpClient = _httpClientFactory.CreateClient(string.Empty);
            try
            {
                if (request.Timeout > 0)
                    httpClient.Timeout = TimeSpan.FromSeconds(request.Timeout);
                if (request.Headers != null)
                {
                    foreach (var h in request.Headers)
                    {
                        httpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
                    }
                }
                if (!string.IsNullOrEmpty(request.AuthorizationScheme))
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(request.AuthorizationScheme, request.AuthorizationValue);
                }
                // The continuation treats success, failure and disposal exactly as Get does.
                httpClient.PostStringAsync(request.Url, request.RequestData, request.ContentType).ContinueWith(task =>
                {
                    try
                    {
                        if (task.Status == TaskStatus.RanToCompletion)
                        {
                            Singleton<MessageLooper>.Instance.Post(() => completed?.Invoke(true, task.Result));
                        }
                        else
                        {
                            Singleton<MessageLooper>.Instance.Post(() =>
                            {
                                if (task.Exception != null)
                                {
                                    Singleton<Logger>.Instance.LogException(task.Exception);
                                }
                                completed?.Invoke(false, null);
                            });
                        }
                    }
                    finally
                    {
                        httpClient.Dispose();
                    }
                });
            }
            catch
            {
                httpClient.Dispose();
                completed?.Invoke(false, null);
            }
        }
    }
}
