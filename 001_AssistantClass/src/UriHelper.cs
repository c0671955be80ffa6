/*
 * Splits a query string by hand into a NameValueCollection whose keys ignore case, taking each
 * pair up to the next '&' and separating key from value at the first '='. Keys and values can be
 * URL-decoded through MyUrlDeCode, which uses the given encoding or, when none is given, chooses
 * between UTF-8 and GB2312 by a round-trip test. Pairs whose value ends up null or empty are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Collections.Specialized;
namespace AssistantClass
{
    public class UriHelper
    {
        /// <summary>
        ///  快速解析查询字符串信息（URL syntax)，并进行解码，不知道编码用什么方式，自己进行解码
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        public static NameValueCollection GetQueryString(string queryString)
        {
            // Passing a null encoding makes MyUrlDeCode pick the encoding for each key and value.
            return GetQueryString(queryString, null, true);
        }

        /// <summary>
        /// 解析查询字符串，可自定义编码方式，以及解码类型
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="encoding"></param>
        /// <param name="isEncoded"></param>
        /// <returns></returns>
        public static NameValueCollection GetQueryString(string queryString, Encoding encoding, bool isEncoded)
        {
            // Only the leading '?' is removed; one inside a value stays.
            queryString = queryString.TrimStart('?');
            // Keys ignore case and the indexer setter replaces earlier values, so "A=1&a=2" leaves
            // one key with "2".
            NameValueCollection result = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(queryString))
            {
                int count = queryString.Length;
                for (int i = 0; i < count; i++)
                {
                    int startIndex = i;
                    int index = -1;
                    // This scans to the next '&' or the end, remembering only the first '='; the
                    // outer loop's i++ then steps past the '&'.
                    while (i < count)
                    {
                        char item = queryString[i];
                        if (item == '=')
                        {
                            if (index < 0)
                            {
                                index = i;
                            }
                        }
                        else if (item == '&')
                        {
                            break;
                        }
                        i++;
                    }
                    string key = null;
                    string value = null;
                    if (index >= 0)
                    {
                        // The value runs from after the first '=' to the '&' or the end, so
                        // "a=b=c" gives key "a" and value "b=c".
                        key = queryString.Substring(startIndex, index - startIndex);
                        value = queryString.Substring(index + 1, (i - index) - 1);
                    }
                    else
                    {
                        // Without '=' the whole segment is the key and the value stays null;
                        // MyUrlDeCode passes null through.
                        key = queryString.Substring(startIndex, i - startIndex);
                    }
                    if (isEncoded)
                    {
                        result[MyUrlDeCode(key, encoding)] = MyUrlDeCode(value, encoding);
                    }
                    else
                    {
                        result[key] = value;
                    }
                    // A trailing '&' empties only a key that has no '='; a full pair before it stays.
                    if ((i == (count - 1)) && (queryString[i] == '&') && index < 0)
                    {
                        result[key] = string.Empty;
                    }
                    // Any key whose value is null or empty is removed, including bare keys;
                    // "a=1&a=" therefore drops "a" completely.
                    if (string.IsNullOrEmpty(result[key]))
                    {
                        result.Remove(key);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 如果事先不知道是什么编码，自动识别编码方式
        /// </summary>
        /// <param name="str"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string MyUrlDeCode(string str, Encoding encoding)
        {
            if (str == null)
            {
                return null;
            }
            if (encoding == null)
            {
                var baseEncoding = System.Text.Encoding.UTF8;
                // The string is decoded and encoded again as UTF-8 and compared with the upper-cased
                // input; on a match UTF-8 is used, otherwise GB2312.
                string value = HttpUtility.UrlDecode(str.ToUpper(), baseEncoding);
                string value2 = HttpUtility.UrlEncode(value, baseEncoding).ToUpper();
                // For plain text such as "abc", the upper-cased input survives the round trip
                // unchanged, so UTF-8 is chosen.
                if (str.ToUpper().Equals(value2)) encoding = System.Text.Encoding.UTF8;
                else encoding = System.Text.Encoding.GetEncoding("gb2312");
            }
            // The final decode uses the original string, not the upper-cased copy used only for
            // the test.
            return HttpUtility.UrlDecode(str, encoding);
        }
    }
}
