using System;
using System.Collections;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;

namespace AssistantClass
{
    /// <summary>
    /// 数据转换帮助类
    /// </summary>
    public class DataConvertHelper
    {
        /// <summary>
        /// 查找字符串在数组中的下标（区分大小写）
        /// </summary>
        /// <param name="array">数组</param>
        /// <param name="value">查找的值</param>
        /// <returns>第一个匹配项的下标，没有则为-1</returns>
        public static int ArrayIndex(string[] array, string value)
        {
            return ArrayIndex(array, value, false);
        }

        /// <summary>
        /// 查找字符串在数组中的下标
        /// </summary>
        /// <param name="array">数组</param>
        /// <param name="value">查找的值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns>第一个匹配项的下标，没有则为-1</returns>
        public static int ArrayIndex(string[] array, string value, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            for (int i = 0; i < array.Length; i++)
            {
                if (string.Equals(array[i], value, comparison))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// JSON对象转字典，键的顺序与JSON中一致（可用单引号）
        /// </summary>
        /// <param name="json">JSON字符串，如：{'station':'Int32','psmName':'String'}</param>
        /// <returns>字典</returns>
        public static IDictionary JsonToDictionary(string json)
        {
            IDictionary dictionary = new OrderedDictionary();
            foreach (JProperty property in JObject.Parse(json).Properties())
            {
                JValue value = property.Value as JValue;
                dictionary.Add(property.Name, value != null ? value.Value : property.Value.ToString());
            }
            return dictionary;
        }
    }
}
