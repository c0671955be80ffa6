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
namespace AssistantClass
{
    public static class DataRowExtensions
    {
        /// <summary>
        /// 将一行数据，转换为Dictionary
        /// </summary>
        /// <param name="dataRow">Row</param>
        /// <returns></returns>
        public static IDictionary<string, object> ToDictionary(this System.Data.DataRow dataRow)
        {
            // A null row gives an empty dictionary, while a detached row with no Table throws.
            if (dataRow != null)
            {
                if (dataRow.Table == null)
                {
                    throw new Exception("行数据不属于任何Table！");
                }

                Dictionary<string, object> kv = new Dictionary<string, object>();
                foreach (System.Data.DataColumn dc in dataRow.Table.Columns)
                {
                    // Database nulls come out as DBNull.Value, not null.
                    kv[dc.ColumnName] = dataRow[dc];
                }

                return kv;
            }

            return new Dictionary<string, object>();
        }
    }
}
namespace AssistantClass
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// 获取随机列名
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public static string GeneralRandomColumnName(this System.Data.DataTable dataTable)
        {
            string columnName;
            // The loop repeats until the name is not already a column; "N" gives 32 hex digits
            // with no dashes.
            do
            {
                columnName = string.Format("COLUMN{0}", Guid.NewGuid().ToString("N"));
            } while (dataTable.Columns.Contains(columnName));

            return columnName;
        }
    }
}
namespace AssistantClass
{
    /// <summary>
    /// ICollection扩展类
    /// </summary>
    public static class ICollectionExtensions
    {
        /// <summary>
        /// 将集合添加到目标集合中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceCollection">源集合</param>
        /// <param name="items">添加项</param>
        public static void AddRange<T>(this ICollection<T> sourceCollection, ICollection<T> items)
        {
            if (sourceCollection == null)
            {
                throw new ArgumentNullException("sourceCollection");
            }

            // A null items throws NullReferenceException here, not ArgumentNullException.
            foreach (T item in items)
            {
                sourceCollection.Add(item);
            }
        }

        /// <summary>
        /// 将集合添加到目标集合中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceCollection">源集合</param>
        /// <param name="items">添加项</param>
        public static void AddRange<T>(this ICollection<T> sourceCollection, IEnumerable<T> items)
        {
            if (sourceCollection == null)
            {
                throw new ArgumentNullException("sourceCollection");
            }

            // If items is the same collection as sourceCollection, adding while enumerating throws
            // for standard collections.
            foreach (T item in items)
            {
                sourceCollection.Add(item);
            }
        }
    }
}
