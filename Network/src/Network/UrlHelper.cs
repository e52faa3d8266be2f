/*
 * Percent-encodes text for URLs by converting it to UTF-8 bytes, copying unreserved characters
 * through and writing each other byte as % and two hex digits in the requested case.
 */
using Common;
using System;
using System.Text;

namespace Network
{
    public static class UrlHelper
    {
        /// <summary>
        /// The unreserved set of RFC 3986; every other character is percent-encoded.
        /// </summary>
        private const string UnreservedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";

        public static string UrlEncode(string value, CaseOption option)
        {
            var builder = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(value))
            {
                // The byte-to-char cast fits the lookup because the unreserved set is all ASCII;
                // bytes 0x80 and above never match, so 'é' becomes %C3%A9 with CaseOption.Upper.
                var ch = (char)b;
                if (UnreservedChars.IndexOf(ch) != -1)
                    builder.Append(ch);
                else
                    builder.Append("%" + string.Format(option == CaseOption.Upper ? "{0:X2}" : "{0:x2}", (int)b));
            }
            return builder.ToString();
        }
    }
}
