/*
 * Computes MD5, SHA-256 and HMAC-SHA1 digests of strings, encoding each input as UTF-8 first. MD5
 * and SHA-256 results are turned into hex by HexConvert in the requested letter case, while the
 * HMAC result is Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Hash
    {
        public static string Md5(string data, CaseOption option = CaseOption.Lower)
        {
            using (var provider = MD5.Create())
            {
                var buffer = Encoding.UTF8.GetBytes(data);

                return HexConvert.ToString(provider.ComputeHash(buffer), option);
            }
        }

        public static string Md5Short(string data, CaseOption option = CaseOption.Lower)
        {
            // An MD5 hex string has 32 characters; this keeps characters 8 to 23, the 16 digits
            // for digest bytes 4 through 11.
            return Md5(data, option).Substring(8, 16);
        }

        public static string Sha256(string data, CaseOption option = CaseOption.Lower)
        {
            var buffer = Encoding.UTF8.GetBytes(data);

            using (var provider = System.Security.Cryptography.SHA256.Create())
            {
                return HexConvert.ToString(provider.ComputeHash(buffer), option);
            }
        }

        public static string HmacSha1(string data, string key)
        {
            using (var provider = new HMACSHA1())
            {
                // The key is UTF-8 encoded as well; since the result is Base64, no CaseOption
                // applies here.
                provider.Key = Encoding.UTF8.GetBytes(key);

                var buffer = Encoding.UTF8.GetBytes(data);

                return Convert.ToBase64String(provider.ComputeHash(buffer));
            }
        }
    }
}
