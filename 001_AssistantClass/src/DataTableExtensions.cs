using System;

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
