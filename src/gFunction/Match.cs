/*
 * Checks input strings against anchored regular expressions: dotted four-part IPv4 addresses and
 * unsigned integer strings.
 */
using System.Text.RegularExpressions;

namespace gFunction
{
    /// <summary>
    /// 输入格式校验
    /// </summary>
    public class Match
    {
        /// <summary>
        /// 是否为IP地址（四段0-255）
        /// </summary>
        public static bool IsValidIP(string IP)
        {
            // Each part is 0 to 255: "255" matches, "256" and "1000" fail, and "05" passes.
            string Num = @"(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])";
            return Regex.IsMatch(IP, "^" + Num + @"\." + Num + @"\." + Num + @"\." + Num + "$");
        }

        /// <summary>
        /// 是否为无符号整数
        /// </summary>
        public static bool IsUnsign(string Str)
        {
            // An empty string fails because at least one digit is required.
            return Regex.IsMatch(Str, @"^\d+$");
        }
    }
}
