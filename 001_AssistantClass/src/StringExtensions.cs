/*
 * Static string helpers for file names, HTML, JavaScript, XML and URLs. Each one returns a new
 * string and keeps no state between calls, except the shared read-only InvalidFileNameChars array
 * that RemoveInvalidFileNameChars checks against. Several helpers treat null input as an empty
 * string through EmptyIfNull. A few return null unchanged instead: TextCut, TextTrimming,
 * ReplaceInvalidXmlChar and AppendQueryString.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Web;
using System.Xml;

namespace AssistantClass
{
    public static class StringExtensions
    {
        /// <summary>
        /// 系统文件名中不自持的特殊符号集合
        /// </summary>
        public static readonly char[] InvalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
        /// <summary>
        /// 替换文件名中的特殊符号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string RemoveInvalidFileNameChars(this string value)
        {
            string result = string.Empty;
            // Null or empty input skips the loop and yields an empty string, never null.
            if (!string.IsNullOrEmpty(value))
            { Array.ForEach(value.ToArray(), x => { if (!InvalidFileNameChars.Contains(x)) { result += x; } }); }
            return result;
        }
        /// <summary>
        /// 将NULL替换为空字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string EmptyIfNull(this string value)
        {
            string result = string.Empty;
            if (value != null) { result = value; }
            return result;
        }
        /// <summary>
        /// 将回车替换为html换行标识，空字符串替换为html空格
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToHtml(this string value)
        {
            // "\r\n" is replaced before the lone "\r" and "\n" so that a Windows line break gives
            // one "<br/>", not two. For example, "a\r\nb" becomes "a<br/>b". Trim runs after the
            // replacements, so breaks at either end survive as "<br/>" tags.
            string result = EmptyIfNull(value)
                                              .Replace("\r\n", "<br/>")
                                              .Replace("\r", "<br/>")
                                              .Replace("\n", "<br/>")
                                              .Trim();
            // Whitespace-only or null input ends up here, after trimming, as Const.HTML_SPACE.
            if (result == string.Empty) { result = Const.HTML_SPACE; }
            return result;
        }
        /// <summary>
        /// 删除mm字符串后缀
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string DeleteMM(this string s)
        {
            if (s == null)
                return string.Empty;
            // All whitespace is removed, including whitespace inside the text, not just at the
            // ends.
            Regex reg = new Regex(@"\s+");
            s = reg.Replace(s, "");
            // Em dashes become '-'.
            s = s.Replace('—', '-');
            s = s.Replace('-', '-');
            // The three Φ-like letters are first mapped to lowercase φ. ToUpper then turns that φ
            // into uppercase Φ, so "ф 20 mm" ends as "Φ20".
            s = s.Replace("Ф", "φ");
            s = s.Replace("Φ", "φ");
            s = s.Replace("ф", "φ");
            // Only lowercase "mm" is removed, anywhere in the string, because upper-casing comes
            // afterwards. "20MM" therefore stays "20MM".
            s = s.Replace("mm", "");
            s = s.Trim().ToUpper();
            return s;
        }
        /// <summary>
        /// 将需要传校给客户端浏览器脚本中使用的字符进行转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToJavaScriptString(this string value)
        {
            string result = string.Empty;
            StringBuilder builder = new StringBuilder();
            // Null is read as empty, so the loop never runs and the empty result is returned.
            foreach (char c in EmptyIfNull(value))
            {
                switch (c)
                {
                    case '\'':
                        builder.Append("\\'");
                        break;
                    case '\"':
                        builder.Append("\\\"");
                        break;
                    // '&' is written as "\&".
                    case '&':
                        builder.Append("\\&");
                        break;
                    case '\\':
                        builder.Append(@"\\");
                        break;
                    case '\n':
                        builder.Append(@"\n");
                        break;
                    case '\r':
                        builder.Append(@"\r");
                        break;
                    case '\t':
                        builder.Append(@"\t");
                        break;
                    case '\b':
                        builder.Append(@"\b");
                        break;
                    case '\f':
                        builder.Append(@"\f");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }

                // Refreshed after every character, so the value left after the last character is
                // the full escaped text.
                result = builder.ToString();
            }
            return result;
        }
        /// <summary>
        /// 剪裁保留字符串到最大长度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string TextCut(this string value, int maxLength)
        {
            string result = value;
            if (!string.IsNullOrEmpty(result))
            {
                // A negative maxLength passes this test and makes Substring throw
                // ArgumentOutOfRangeException.
                if (result.Length > maxLength) { result = result.Substring(0, maxLength); }
            }
            return result;
        }
        /// <summary>
        /// 检查字符串是否为空
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNullOrWhiteSpace(this string value)
        {
            if (value == null)
                return true;
            // An empty string runs no iterations and counts as whitespace, returning true.
            for (int i = 0; i < value.Length; i++)
            {
                if (!char.IsWhiteSpace(value[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 剪裁保留字符串中的有效可视部分
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxVisualLength"></param>
        /// <returns></returns>
        public static string TextTrimming(this string value, int maxVisualLength)
        {
            string result = value;
            // A value equal to Const.HTML_SPACE, compared ignoring case, is returned untouched.
            if (!string.IsNullOrEmpty(result) && !string.Equals(result, Const.HTML_SPACE, StringComparison.OrdinalIgnoreCase))
            {
                // Length is measured after trimming. When over the limit, the result is the
                // trimmed prefix plus "...", for example "  abcdef " with 3 gives "abc...".
                // Otherwise the original, untrimmed value is returned.
                if (result.Trim().Length > maxVisualLength)
                { result = result.Trim().Substring(0, maxVisualLength) + "..."; }
            }
            return result;
        }
        /// <summary>
        /// 替换Xml中非法的字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ReplaceInvalidXmlChar(this string value)
        {
            if (value == null) return value;
            StringBuilder validStringBuff = new StringBuilder();
            foreach (char c in value)
            {
                // Each rejected char becomes one space, so the length is kept. Surrogate halves
                // fail IsXmlChar, so a character outside the BMP turns into two spaces.
                if (!XmlConvert.IsXmlChar(c)) { validStringBuff.Append(' '); }
                else { validStringBuff.Append(c); }
            }
            return validStringBuff.ToString();
        }
        /// <summary>
        /// 向URL附加查询参数字符串
        /// </summary>
        /// <param name="url"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string AppendQueryString(this string url, string key, string value)
        {
            // This calls the framework's string.IsNullOrWhiteSpace, not the extension above. A
            // null, empty or blank url is returned as is.
            if (string.IsNullOrWhiteSpace(url)) return url;
            // The separator depends on whether a '?' already exists, for example "a.aspx?x=1"
            // becomes "a.aspx?x=1&k=v". Only the value is URL-encoded.
            return url + ((url.IndexOf('?') >= 0) ? "&" : "?") + key + "=" + HttpUtility.UrlEncode(value);
        }

    }
}
