using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace AssistantClass
{
    /// <summary>
    /// DataTable 帮助类
    /// </summary>
    public class DataTableHelper
    {
        /// <summary>
        /// DataTable 转实体列表：每行一个实体，与列同名的可写属性取该列的值（DBNull 为 null）
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="table">数据表</param>
        public static List<T> GetDTTransFormToList<T>(DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (DataRow row in table.Rows)
            {
                T entity = new T();
                foreach (PropertyInfo property in properties)
                {
                    if (property.CanWrite && table.Columns.Contains(property.Name))
                    {
                        object value = row[property.Name];
                        property.SetValue(entity, value == DBNull.Value ? null : value, null);
                    }
                }
                list.Add(entity);
            }
            return list;
        }
    }
}
