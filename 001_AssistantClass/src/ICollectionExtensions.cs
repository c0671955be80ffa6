using System;
using System.Collections.Generic;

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
