/*
 * Holds the settings that WebClient.Get and Post read. Timeout is in seconds and applies only when
 * positive, and RequestData and ContentType are used only by Post.
 */
using System.Collections.Generic;

namespace Network
{
    public class WebRequest
    {
        public string Url { get; set; }
        public string RequestData { get; set; }
        public string ContentType { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public string AuthorizationScheme { get; set; }
        public string AuthorizationValue { get; set; }
        public int Timeout { get; set; }
    }
}
