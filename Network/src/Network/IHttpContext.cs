/*
 * Request and response view passed to the HTTP handlers registered with WebServer, which
 * implements it as WebServer.HttpContext.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace Network
{
    public interface IHttpContext
    {
        string RemoteRealIp { get; }
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }
        string RequestMethod { get; }
        Uri RequestUrl { get; }
        string RequestData { get; }
        Encoding RequestDataEncoding { get; }
        NameValueCollection RequestQueryParams { get; }
        NameValueCollection RequestHeaders { get; }
        NameValueCollection ResponseHeaders { get; }
        Encoding ResponseDataEncoding { get; }

        /// <summary>
        /// Only buffers the text. It is encoded with ResponseDataEncoding and written after the
        /// handler returns.
        /// </summary>
        void WriteResponseData(string responseData);
        void SetResponseStatusCode(int StatusCode, string StatusDescription);
    }
}
