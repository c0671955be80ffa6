/*
 * Checks the file rules the ERP forms depend on. These are NPOIHelper writing and reading
 * workbooks, the .cdlx supplier file with its company list, ConfigFileHelper's key file, and
 * mapping DataTable rows onto Supplier by column name. The file facts get their paths from a Temp
 * scope whose indexer turns a file name into a path.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using AssistantClass;
using ERP;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ERP 任务依赖的规则：Excel 读写、配置文件、DataTable 转实体。
    /// </summary>
    public class ErpDataTests
    {
        /// <summary>
        /// Two supplier rows, the second with a null mobile. AcceptChanges marks both as unchanged,
        /// so a later Delete marks a row as deleted instead of removing it from the table.
        /// </summary>
        private static DataTable Suppliers()
        {
            DataTable table = new DataTable();
            table.Columns.Add("分组");
            table.Columns.Add("公司名称");
            table.Columns.Add("手机");
            table.Rows.Add("A组", "甲公司", "13800000000");
            table.Rows.Add("B组", "乙公司", null);
            table.AcceptChanges();
            return table;
        }

        [Theory]
        [InlineData("out.xls")]
        [InlineData("out.xlsx")]
        public void ExportAndReadBackWithAndWithoutTitle(string name)
        {
            using (Temp temp = new Temp())
            {
                // An empty title writes the headers as the first row, so reading back gives them
                // as column names. The null mobile comes back as an empty string.
                NPOIHelper.ExportDTtoExcel(Suppliers(), "", temp[name]);
                DataTable read = NPOIHelper.Excel2DataTable(temp[name]);
                Assert.Equal(new[] { "分组", "公司名称", "手机" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new object[] { "A组", "甲公司", "13800000000" }, read.Rows[0].ItemArray);
                Assert.Equal(new object[] { "B组", "乙公司", "" }, read.Rows[1].ItemArray);

                // With a title, the title row comes first. Reading back takes 供应商 as the first
                // column name, and the header row becomes data row 0, giving 3 rows.
                NPOIHelper.ExportDTtoExcel(Suppliers(), "供应商", temp[name]);
                read = NPOIHelper.Excel2DataTable(temp[name]);
                Assert.Equal("供应商", read.Columns[0].ColumnName);
                Assert.Equal("分组", read.Rows[0][0]);
                Assert.Equal(3, read.Rows.Count);
            }
        }

        [Fact]
        public void TheDataFileIsAnXlsWithoutDeletedRowsAndGivesItsCompanies()
        {
            using (Temp temp = new Temp())
            {
                DataTable table = Suppliers();
                // Row 0 is now marked deleted, not gone, so the writer has to skip it. 丙公司 is
                // added after it.
                table.Rows[0].Delete();
                table.Rows.Add("C组", "丙公司", "1");
                NPOIHelper.TableToExcelForXLS(table, temp["suda.cdlx"]);
                // The first four bytes are compared with the header of an .xls workbook, so the
                // .cdlx extension does not change the written format.
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(temp["suda.cdlx"]).Take(4));

                string result, msg, companies;
                // This overload also returns a message and each company followed by △, here
                // 乙公司△丙公司△ from the two remaining rows.
                DataTable read = NPOIHelper.Excel2DataTable(temp["suda.cdlx"], out result, out msg, out companies);
                Assert.Equal(2, read.Rows.Count);
                Assert.Equal("乙公司△丙公司△", companies);
                Assert.Equal(string.Empty, msg);

                // A missing file gives an empty table, a message starting with 读取文件失败 and no
                // companies, instead of an exception.
                read = NPOIHelper.Excel2DataTable(temp["missing.cdlx"], out result, out msg, out companies);
                Assert.Equal(0, read.Rows.Count);
                Assert.StartsWith("读取文件失败", msg);
                Assert.Equal(string.Empty, companies);
            }
        }

        [Fact]
        public void ConfigFileIsCreatedAndEachWriteIsSaved()
        {
            using (Temp temp = new Temp())
            {
                // Loading a path that does not exist creates the file, and an unknown key reads as
                // an empty string.
                ConfigFileHelper config = ConfigFileHelper.LoadOrCreateFile(temp["配置文件.data"]);
                Assert.True(File.Exists(temp["配置文件.data"]));
                Assert.Equal(string.Empty, config["UserInfo"]);

                config["UserInfo"] = "admin▲a=b▲2△guest▲pw▲2";
                config["SupplierCompany"] = "甲公司△乙公司";
                // Each indexer write is saved at once as key=value in UTF-8. The reload shows that
                // an '=' inside the value is kept.
                Assert.Contains("UserInfo=admin▲a=b▲2△guest▲pw▲2", File.ReadAllLines(temp["配置文件.data"], Encoding.UTF8));
                ConfigFileHelper reloaded = ConfigFileHelper.LoadOrCreateFile(temp["配置文件.data"]);
                Assert.Equal("admin▲a=b▲2△guest▲pw▲2", reloaded["UserInfo"]);
                Assert.Equal("甲公司△乙公司", reloaded["SupplierCompany"]);
            }
        }

        [Fact]
        public void DataTableRowsBecomeSuppliersByColumnName()
        {
            // Columns map onto Supplier properties of the same name. The null mobile stays null,
            // and Company, which has no matching column, is left null.
            Supplier supplier = DataTableHelper.GetDTTransFormToList<Supplier>(Suppliers()).Last();
            Assert.Equal("B组", supplier.分组);
            Assert.Equal("乙公司", supplier.公司名称);
            Assert.Null(supplier.手机);
            Assert.Null(supplier.Company);
        }
    }
}
