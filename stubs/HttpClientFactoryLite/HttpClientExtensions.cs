// Replacement for HttpClientFactoryLite's HttpClient extensions.
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HttpClientFactoryLite
{
    public static class HttpClientExtensions
    {
        /// <summary>
        /// POSTs the text with the media type and returns the response body; a non-success status
        /// faults the task.
        /// </summary>
        public static async Task<string> PostStringAsync(this HttpClient client, string requestUri, string content, string mediaType)
        {
            using (var body = new StringContent(content ?? string.Empty, Encoding.UTF8, mediaType))
            using (var response = await client.PostAsync(requestUri, body))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
