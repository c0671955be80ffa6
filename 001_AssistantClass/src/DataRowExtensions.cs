using System;
using System.Collections.Generic;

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
