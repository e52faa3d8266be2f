/*
 * Converts between a sorted key/value map and text of key=value pairs joined by '&'. Values can be
 * URL-encoded in UTF-8 on the way out and decoded on the way in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Network
{
    public static class WebParams
    {
        /// <summary>
        /// Pairs are written in the dictionary's key order, and only values are encoded. For
        /// example, {b: "x y", a: "1"} with encoding gives "a=1&amp;b=x+y". An empty map gives an
        /// empty string.
        /// </summary>
        public static string Make(SortedDictionary<string, string> keyValues, bool encodeValue)
        {
            var builder = new StringBuilder();
            foreach (var pair in keyValues)
            {
                if (builder.Length > 0)
                    builder.Append("&");

                builder.Append(pair.Key);
                builder.Append('=');
                if (encodeValue)
                {
                    builder.Append(HttpUtility.UrlEncode(pair.Value, Encoding.UTF8));
                }
                else
                    builder.Append(pair.Value);
            }

            return builder.ToString();
        }

        public static SortedDictionary<string, string> Parse(string str, bool decodeValue)
        {
            var keyValues = new SortedDictionary<string, string>();
            // str must not be null. Segments without '=' are skipped.
            var pairs = str.Split('&');
            foreach (var item in pairs)
            {
                var kv = item.Split('=');
                if (kv.Length >= 2)
                {
                    var key = kv[0].Trim();
                    // Only the text between the first and second '=' is kept, so "a=1=x" yields a
                    // value of "1". Keys and values are trimmed before decoding.
                    var value = kv[1].Trim();
                    if (decodeValue)
                    {
                        value = HttpUtility.UrlDecode(value, Encoding.UTF8);
                    }
                    // A repeated key keeps the last value seen, so "k=1&k=2" yields k = "2".
                    keyValues[key] = value;
                }
            }
            return keyValues;
        }
    }
}
