/*
 * Splits and builds phone account strings of the form nation code, underscore, mobile number.
 * Parse splits the account, trims both parts and accepts it only if CheckNationCode and
 * CheckMobile both pass. Make builds the same format without checking either part.
 */
using System;

namespace Models
{
    /// <summary>
    /// 电话号码相关处理
    /// </summary>
    public static class Telephone
    {
        /// <summary>
        /// 分解出国家码和号码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="nationCode"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static bool Parse(string account, out string nationCode, out string mobile)
        {
            if (!string.IsNullOrEmpty(account))
            {
                // Segments after the second are ignored, so "86_138_x" parses as nation code "86"
                // and mobile "138".
                string[] parts = account.Split('_');

                if (parts.Length >= 2)
                {
                    nationCode = parts[0].Trim();
                    mobile = parts[1].Trim();

                    // When a check fails, the out values still hold the trimmed parts even though
                    // false is returned.
                    return CheckNationCode(nationCode) && CheckMobile(mobile);
                }
            }

            // Reached for null, empty or underscore-free input; both outputs are null.
            nationCode = null;
            mobile = null;

            return false;
        }

        /// <summary>
        /// 组装国家码和手机号码
        /// </summary>
        /// <param name="nationCode"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static string Make(string nationCode, string mobile)
        {
            // Trims but does not validate, and a null argument throws when Trim is called.
            return string.Format("{0}_{1}", nationCode.Trim(), mobile.Trim());
        }

        /// <summary>
        /// 检查国家码
        /// </summary>
        /// <param name="nationCode"></param>
        /// <returns></returns>
        public static bool CheckNationCode(string nationCode)
        {
            switch (nationCode)
            {
                // Exact string match: only "86" is accepted, and "+86" is rejected.
                case "86":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 检查电话号码
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static bool CheckMobile(string mobile)
        {
            foreach (char c in mobile)
            {
                // char.IsDigit accepts any Unicode decimal digit, not only ASCII 0 to 9.
                if (!char.IsDigit(c)) return false;
            }

            // An empty string passes the loop, so the length check is what rejects it.
            return mobile.Length > 0;
        }
    }
}
