using System;
using System.Linq;

using System.Text.RegularExpressions;

namespace AssistantClass
{
    /// <summary>
    /// 数据层基类  
    /// </summary>
    public class BaseModel
    {
        /// <summary>
        /// 生成一个UUID字符串
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetGuidStr(string format = "") { return new BaseModel().GetGuid(format); }
        /// <summary>
        /// 生成一个长整型唯一ID
        /// </summary>
        /// <returns></returns>
        public static long GetGuidLong() { return new BaseModel().GetGuidID(); }
        /// <summary>
        /// 生成一个长整型唯一ID字符串
        /// </summary>
        /// <returns></returns>
        public static string GetGuidLongStr() { return new BaseModel().GetGuidID().ToString(); }

        /// <summary> 
        /// 生成一个没有“-”的UUID
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public string GetGuid(string format="N") { return Guid.NewGuid().ToString(format); }
        /// <summary>
        /// 生成一个长整型唯一ID
        /// </summary>
        /// <returns></returns>
        public long GetGuidID() { byte[] buffer = Guid.NewGuid().ToByteArray(); return BitConverter.ToInt64(buffer, 0); }
        /// <summary>
        /// 生成一个长整型唯一ID字符串
        /// </summary>
        /// <returns></returns>
        public string GetGuidIDStr() { return GetGuidID().ToString(); }
        /// <summary>
        /// 判断字符串是否纯字母加数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsDigitOrLetter(string str)
        {
            bool result = false;
            // A null str makes Regex.IsMatch throw. An empty string returns false because + needs
            // at least one character. Only ASCII letters and digits match.
            if (Regex.IsMatch(str, @"(?i)^[0-9a-z]+$"))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 判断字符串是否32位的MD5码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsMD5Format32(string str)
        {
            bool result = false;
            // Exactly 32 hex characters. Upper and lower case are both accepted. A 31- or
            // 33-character string returns false.
            if (Regex.IsMatch(str, @"(?i)^[0-9a-fA-F]{32}$"))
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 判断字符串是否是纯数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsOnlyNumber(string str)
        {
            bool result = false;
            // Only ASCII digits match, so "-1", "1.5" and " 1" return false, as does an empty
            // string.
            if (Regex.IsMatch(str, @"(?i)^[0-9]+$"))
            {
                result = true;
            }
            return result;
        }
        /// <summary>  
        /// 计算目标字符串subStr在string中出现的次数  
        /// </summary>  
        /// <param name="str">字符串</param>  
        /// <param name="subStr">目标字符串</param>  
        /// <returns>次数</returns>  
        public static int SubstringCount(string str, string subStr)
        {
            // An empty subStr passes Contains and then makes Replace throw. A null str or subStr
            // also throws.
            if (str.Contains(subStr))
            {
                string strReplaced = str.Replace(subStr, ""); //取得被替换的次数  
                // Removed length divided by subStr length counts non-overlapping matches. "ababab"
                // with "ab" gives (6-0)/2 = 3. "aaa" with "aa" gives (3-1)/2 = 1.
                return (str.Length - strReplaced.Length) / subStr.Length;
            }
            else return 0;
        }
    }
}
