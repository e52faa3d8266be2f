// Replacement for HttpClientFactoryLite: a fresh HttpClient per CreateClient over one shared handler.
using System;
using System.Net.Http;

namespace HttpClientFactoryLite
{
    public class HttpClientFactory
    {
        private readonly HttpMessageHandler _handler = new SocketsHttpHandler { PooledConnectionLifetime = TimeSpan.FromMinutes(2) };

        /// <summary>
        /// Disposing the client leaves the shared handler open for the next one.
        /// </summary>
        public HttpClient CreateClient(string name)
        {
            return new HttpClient(_handler, false);
        }
    }
}
