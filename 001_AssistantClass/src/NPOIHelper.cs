using System;
using System.Data;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace AssistantClass
{
    /// <summary>
    /// Excel 读写帮助类（基于 NPOI，支持 .xls 与 .xlsx）
    /// </summary>
    public class NPOIHelper
    {
        /// <summary>
        /// 读取 Excel 的第一个工作表：第一行为列名，以后每行为一行文本
        /// </summary>
        /// <param name="path">文件路径（.xls 或 .xlsx）</param>
        public static DataTable Excel2DataTable(string path)
        {
            DataTable table = new DataTable();
            IWorkbook workbook;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                workbook = WorkbookFactory.Create(fs);
            }
            ISheet sheet = workbook.GetSheetAt(0);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null)
            {
                return table;
            }
            DataFormatter formatter = new DataFormatter();
            for (int c = 0; c < header.LastCellNum; c++)
            {
                table.Columns.Add(formatter.FormatCellValue(header.GetCell(c)));
            }
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    dataRow[c] = formatter.FormatCellValue(row.GetCell(c));
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        /// <summary>
        /// 读取程序的数据文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="result">读取结果：成功或失败</param>
        /// <param name="msg">读取失败的原因</param>
        /// <param name="referenceData">所有“公司名称”，每个后接“△”</param>
        public static DataTable Excel2DataTable(string path, out string result, out string msg, out string referenceData)
        {
            msg = string.Empty;
            referenceData = string.Empty;
            try
            {
                DataTable table = Excel2DataTable(path);
                if (table.Columns.Contains("公司名称"))
                {
                    StringBuilder companies = new StringBuilder();
                    foreach (DataRow row in table.Rows)
                    {
                        companies.Append(row["公司名称"]).Append('△');
                    }
                    referenceData = companies.ToString();
                }
                result = "成功";
                return table;
            }
            catch (Exception ex)
            {
                result = "失败";
                msg = "读取文件失败：" + ex.Message;
                return new DataTable();
            }
        }

        /// <summary>
        /// 把数据表写成 .xls 文件：一行列名，然后各行数据（已删除的行不写）
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="path">文件路径</param>
        public static void TableToExcelForXLS(DataTable table, string path)
        {
            WriteTable(new HSSFWorkbook(), table, string.Empty, path);
        }

        /// <summary>
        /// 导出数据表到 Excel：路径以 .xlsx 结尾时为 .xlsx，否则为 .xls
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="headerText">标题（不为空时写在列名之上）</param>
        /// <param name="path">文件路径</param>
        public static void ExportDTtoExcel(DataTable table, string headerText, string path)
        {
            IWorkbook workbook = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            WriteTable(workbook, table, headerText, path);
        }

        /// <summary>
        /// 写入工作簿并保存
        /// </summary>
        private static void WriteTable(IWorkbook workbook, DataTable table, string headerText, string path)
        {
            ISheet sheet = workbook.CreateSheet("Sheet1");
            int rowIndex = 0;
            if (!string.IsNullOrEmpty(headerText))
            {
                sheet.CreateRow(rowIndex++).CreateCell(0).SetCellValue(headerText);
                if (table.Columns.Count > 1)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, table.Columns.Count - 1));
                }
            }
            IRow header = sheet.CreateRow(rowIndex++);
            for (int c = 0; c < table.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
            }
            foreach (DataRow dataRow in table.Rows)
            {
                if (dataRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                IRow row = sheet.CreateRow(rowIndex++);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    row.CreateCell(c).SetCellValue(dataRow[c].ToString());
                }
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
