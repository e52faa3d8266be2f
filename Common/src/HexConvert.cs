/*
 * Turns a byte array into a hex string with two digits per byte; for example, bytes 0x0A and 0xFF
 * give "0aff" in lower case or "0AFF" in upper case.
 */
using System.Text;

namespace Common
{
    public static class HexConvert
    {
        public static string ToString(byte[] data, CaseOption option = CaseOption.Lower)
        {
            var format = string.Empty;

            switch (option)
            {
                case CaseOption.Lower: { format = "x2"; break; }

                case CaseOption.Upper: { format = "X2"; break; }
            }

            var sb = new StringBuilder();

            for (var i = 0; i < data.Length; ++i)
            {
                sb.Append(data[i].ToString(format));
            }

            return sb.ToString();
        }
    }
}
