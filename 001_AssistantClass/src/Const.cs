using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using AssistantClass;
using Newtonsoft.Json.Linq;
using System.Media;

namespace AssistantClass
{
    /// <summary>
    /// Shared constants: URL patterns, full-width and half-width digit tables, date format and
    /// config path.
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// 无前缀链接的替换格式
        /// </summary>
        public const string nonPrefixUrlReplacement = "http://$0";
        /// <summary>
        /// HTML空格
        /// </summary>
        public static readonly string HTML_SPACE = "&nbsp;";
        /// <summary>
        /// http链接
        /// </summary>
        public static Regex urlRegex = new Regex(@"(?:https?|ftp|file)://[-A-Z0-9+&@#/%?=~_|$!:,.;]*[A-Z0-9+&@#/%=~_|$]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// 无协议前缀的链接
        /// </summary>
        public static Regex nonPrefixUrlRegex = new Regex(@"(?<!(?:(https?|ftp|file)://|[a-z0-9.\-_@]))([a-z0-9.\-_]+\.(?:com|cn|org|gov|edu|tv|co|net|jp|mob|biz|info|name|cc|hk|公司|网络|中国))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// 中文大写字符数字条SBC
        /// </summary>
        public static readonly string[] ChinaSBCCaseNumber = new string[] { "１", "２", "３", "４", "５", "６", "７", "８", "９", "０" };
        /// <summary>
        /// 中文小写字符数字条DBC
        /// </summary>
        public static readonly string[] ChinaDBCCaseNumber = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" };

        /// <summary>
        /// 日期格式化字符串
        /// </summary>
        public static string DateTimeFormat = @"yyyy'-'MM'-'dd'T'HH':'mm':'ss";

        /// <summary>
        /// 默认配置路径
        /// </summary>
        public static readonly string ConfigBasePath = @"Root/Config";
    }
}
