/*
 * Downloads a URL into a file asynchronously, streaming in chunks. Progress, success and failure
 * are reported by posting callbacks to MessageLooper rather than invoking them on the download's
 * own continuation. Each Start cancels any download still running and gives the new one its own
 * token source, and Dispose cancels the current one.
 */
using Common;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace AppCore
{
    // 文件下载器, 事件在 MessageLooper 上触发
    public class FileDownloader : IDisposable
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private CancellationTokenSource _cancel;

        public int DownloadedPercent { get; private set; }
        public Action<FileDownloader> OnDownloadSuccess { get; set; }
        public Action<FileDownloader> OnDownloadFail { get; set; }
        public Action<FileDownloader> OnDownloadProgress { get; set; }

        public async void Start(string url, string filePath)
        {
            // Each run keeps its own token source in a local, so a superseded run checks its own
            // cancellation, not the newer run's.
            _cancel?.Cancel();
            var cancel = _cancel = new CancellationTokenSource();
            DownloadedPercent = 0;
            try
            {
                using (var response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    response.EnsureSuccessStatusCode();
                    // Without a Content-Length header total is -1, and progress stays 0 until
                    // success sets it to 100.
                    var total = response.Content.Headers.ContentLength ?? -1;
                    using (var input = await response.Content.ReadAsStreamAsync(cancel.Token))
                    using (var output = File.Create(filePath))
                    {
                        var buffer = new byte[81920];
                        long received = 0;
                        int count;
                        while ((count = await input.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                        {
                            output.Write(buffer, 0, count);
                            received += count;
                            // For example, 40,960 of 163,840 bytes gives 25. Progress is posted
                            // only when the whole percent changes.
                            var percent = total > 0 ? (int)(received * 100 / total) : 0;
                            if (percent != DownloadedPercent)
                            {
                                DownloadedPercent = percent;
                                Singleton<MessageLooper>.Instance.Post(() => OnDownloadProgress?.Invoke(this));
                            }
                        }
                    }
                }
                DownloadedPercent = 100;
                Singleton<MessageLooper>.Instance.Post(() => OnDownloadSuccess?.Invoke(this));
            }
            catch (Exception e)
            {
                // A run whose token was cancelled ends silently, with no log and no failure
                // callback.
                if (cancel.IsCancellationRequested)
                    return;
                Singleton<Logger>.Instance.LogError(e.Message);
                Singleton<MessageLooper>.Instance.Post(() => OnDownloadFail?.Invoke(this));
            }
        }

        public void Dispose()
        {
            _cancel?.Cancel();
            _cancel = null;
        }
    }
}
