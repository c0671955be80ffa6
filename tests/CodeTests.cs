/*
 * Tests three groups of helpers with xUnit facts: the frequency-code and Morse encoders in
 * Encrypt, the XML and HTML chart builders in FusionChartsHelper, and the type, field and control
 * listings in ReflectHelper. Each fact builds its own input. The one shared state is the static
 * FusionChartsHelper.ChartWidth, which the chart fact sets and then puts back. The reflection
 * facts look up the AssistantClass and ERP assemblies by name, so both must be found from the test
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AssistantClass;
using AssistantClass.EntityView;
using Xunit;

namespace Tests
{
    /// <summary>
    /// L3 字频码与摩尔斯码、L14 图表、L15 反射。
    /// </summary>
    public class CodeTests
    {
        [Fact]
        public void L3_ChineseFrequencyCodeRoundTrip()
        {
            // A separator follows every code, including the last: 的 → 0001, 是 → 0003 and 到 → 0022
            // give "0001,0003,0022,".
            Assert.Equal("0001,0003,0022,", Encrypt.Chn2ChnCode("的是到", ','));
            // With the last flag false, the characters are joined with nothing.
            Assert.Equal("的是到", Encrypt.ChnCode2Chn("0001,0003,0022,", ',', false));
            // With the flag true, each character is followed by the separator, and input without a
            // trailing separator still decodes both codes.
            Assert.Equal("的,是,", Encrypt.ChnCode2Chn("0001,0003", ',', true));
            // 不在表中的字与码被跳过
            Assert.Equal("0001,", Encrypt.Chn2ChnCode("的A", ','));
            Assert.Equal("的", Encrypt.ChnCode2Chn("0001,9999", ',', false));
        }

        [Fact]
        public void L3_MorseCodeRoundTripIgnoresCase()
        {
            // The space yields no code and each of s, o, s and 1 gets a trailing separator, so
            // "sos 1" gives four codes.
            Assert.Equal("... --- ... .---- ", Encrypt.Morse2MorseCode("sos 1", ' '));
            // Decoding returns uppercase, so the round trip holds only up to case.
            Assert.Equal("SOS1", Encrypt.MorseCode2Morse("... --- ... .---- ", ' ', false));
            // "......." matches no letter and is dropped, and with the flag true each decoded
            // letter keeps a trailing '/'.
            Assert.Equal("E/T/", Encrypt.MorseCode2Morse("./-/......./", '/', true));
        }

        /// <summary>
        /// Three rows with string, decimal and double columns. 华东 appears twice (5 and 2), which
        /// makes grouped sums differ from row-by-row output.
        /// </summary>
        private static DataView Sales()
        {
            DataTable table = new DataTable();
            table.Columns.Add("地区", typeof(string));
            table.Columns.Add("金额", typeof(decimal));
            table.Columns.Add("比例", typeof(double));
            table.Rows.Add("华东", 5m, 0.5);
            table.Rows.Add("华北", 3m, 0.3);
            table.Rows.Add("华东", 2m, 0.2);
            return table.DefaultView;
        }

        [Fact]
        public void L14_CreateXmlGroupsAndSums()
        {
            int? count;
            // Amounts are grouped by region in order of first appearance: 华东 5 + 2 = 7 and 华北 3.
            // The count is the number of groups, 2.
            Assert.Equal("<set name='华东' value='7' /><set name='华北' value='3' />", FusionChartsHelper.CreateXML("地区", "金额", Sales(), null, out count));
            Assert.Equal(2, count);
            // A limit of 1 writes only the first group, but count still reports both groups.
            Assert.Equal("<set name='华东' value='7' />", FusionChartsHelper.CreateXML("地区", "金额", Sales(), 1, out count));
            Assert.Equal(2, count);
            // 不能求和的类型：逐行写出
            Assert.Equal("<set name='华东' value='0.5' /><set name='华北' value='0.3' />", FusionChartsHelper.CreateXML("地区", "比例", Sales(), 2, out count));
            // Row by row, count is all 3 rows, while the limit of 2 writes only the first two.
            Assert.Equal(3, count);
            // 没有对应分支的 x 类型（double）也逐行写出；文字转义后放进属性
            Assert.Equal("<set name='0.5' value='5' /><set name='0.3' value='3' />", FusionChartsHelper.CreateXML("比例", "金额", Sales(), 2, out count));
            DataView quoted = Sales();
            quoted.Table.Rows[1]["地区"] = "A&B's";
            // Values go inside single-quoted attributes, so & becomes &amp; and the apostrophe
            // becomes &apos;.
            Assert.Equal("<set name='华东' value='7' /><set name='A&amp;B&apos;s' value='3' />", FusionChartsHelper.CreateXML("地区", "金额", quoted, null, out count));
            // An empty x column name gives an empty string and a count of 0 instead of an
            // exception.
            Assert.Equal(string.Empty, FusionChartsHelper.CreateXML("", "金额", Sales(), null, out count));
            Assert.Equal(0, count);
        }

        [Fact]
        public void L14_CreateChartsRendersTheChartWithItsData()
        {
            // The chart file gets the ../FusionCharts/Charts/ prefix and the number becomes the
            // element id. The attribute text and the set elements are wrapped in a graph element,
            // after two fixed attributes.
            string html = FusionChartsHelper.CreateCharts("Pie3D.swf", 7, " caption='销售'", null, null, "<set name='华东' value='7' />", "600", "300");
            Assert.Contains("\"../FusionCharts/Charts/Pie3D.swf\"", html);
            Assert.Contains("id=\"7\"", html);
            Assert.Contains("width=\"600\" height=\"300\"", html);
            Assert.Contains("dataXML=<graph decimalPrecision='2' formatNumberScale='0' caption='销售'><set name='华东' value='7' /></graph>", html);

            FusionChartsHelper.ChartWidth = "50%";
            // This overload takes no data. Passing true adds a ¥ number prefix, and the width
            // comes from the static ChartWidth.
            string money = FusionChartsHelper.CreateCharts("Column3D.swf", 1, true);
            Assert.Contains("numberPrefix='¥'", money);
            Assert.Contains("id=\"1\"", money);
            Assert.Contains("width=\"50%\"", money);
            // ChartWidth is static and outlives this fact, so it is set back to 100%.
            FusionChartsHelper.ChartWidth = "100%";
        }

        [Fact]
        public void L15_CreatesObjectsAndListsFieldsByPrefix()
        {
            // Both overloads create an instance from an assembly name and a type name. An unknown
            // type or an unknown assembly gives null rather than an exception.
            Assert.IsType<BaseModel>(ReflectHelper.CreateObjectByName("AssistantClass", "BaseModel"));
            Assert.IsType<BaseModel>(ReflectHelper.CreateObjectByName("AssistantClass.BaseModel"));
            Assert.Null(ReflectHelper.CreateObjectByName("AssistantClass", "NoSuchClass"));
            Assert.Null(ReflectHelper.CreateObjectByName("NoSuchAssembly", "BaseModel"));

            // Only fields whose names start with one of the prefixes are returned, and the
            // expected order is ProcessChangedEvent, then CompletedEvent.
            Assert.Equal(new[] { "ProcessChangedEvent", "CompletedEvent" },
                ReflectHelper.GetFieldArrayInfo("AssistantClass", "DirectoryCopyHelper", new[] { "Process", "Completed" }).Select(f => f.Name));
            // An unknown class gives an empty result, even with a null prefix list.
            Assert.Empty(ReflectHelper.GetFieldArrayInfo("AssistantClass", "NoSuchClass", null));

            // The angle-bracket prefix matches exactly one field. Its Caption and TranslateCaption
            // come back empty, not null.
            List<FieldEntity> fields = ReflectHelper.GetFieldEntityArrayInfo("AssistantClass.CheckSumProvider", new[] { "<Checksum>" });
            Assert.Equal(string.Empty, fields.Single().Caption);
            Assert.Equal(string.Empty, fields.Single().TranslateCaption);
        }

        [Fact]
        public void L15_ListsFormsAndControls()
        {
            // Form names come back with their full namespace, including forms in the nested
            // ERP.ErpFiles namespace.
            Assert.Contains("ERP.SupplierInfoList", ReflectHelper.GetWinformNameList("ERP"));
            Assert.Contains("ERP.ErpFiles.UserList", ReflectHelper.GetWinformNameList("ERP"));

            Dictionary<string, object> types = ReflectHelper.GetClassTypeList("AssistantClass");
            // Every key is the full type name of the instance stored under it.
            Assert.All(types, t => Assert.Equal(t.Key, t.Value.GetType().FullName));
            Assert.Contains("AssistantClass.BaseModel", types.Keys);
            Assert.Contains("AssistantClass.UriHelper", types.Keys);
            Assert.Contains("AssistantClass.Transaction", types.Keys);
            // GetClassObjectList gives the same keys in the same order.
            Assert.Equal(types.Keys, ReflectHelper.GetClassObjectList("AssistantClass").Keys);

            using (Form form = new Form())
            {
                // The label sits inside a panel, so the listing must recurse into child controls.
                Panel panel = new Panel();
                panel.Controls.Add(new Label { Name = "lbl", Text = "名称" });
                form.Controls.Add(panel);
                form.Controls.Add(new TextBox { Name = "txt", Text = "值" });
                List<ControlEntity> controls = ReflectHelper.GetControlsArray(form);
                // The unnamed panel comes first, then its label, then the text box: a container is
                // listed before its children, and its children before later siblings.
                Assert.Equal(new[] { null, "lbl", "txt" }, controls.Select(c => c.Name));
                Assert.Equal(ControlType.Label, controls[1].ControlType);
                Assert.Equal("名称", controls[1].Caption);
                Assert.Equal(ControlType.TextBox, controls[2].ControlType);
                Assert.All(controls, c => Assert.Equal(LanguageType.Chinese, c.LanguageType));
            }

            // For an object that is not a form, its fields are listed instead: the string Message
            // appears with its value as Caption and its type name.
            List<ControlEntity> fields = ReflectHelper.GetControlsArray(new ServiceException { Message = "错误" });
            Assert.Contains(fields, f => f.Caption == "错误" && f.ControlTypeName == "System.String");
            // The cast picks the object overload, and null gives an empty list.
            Assert.Empty(ReflectHelper.GetControlsArray((object)null));
            // The assembly-and-class overload lists the controls of the named form, including
            // txt_Company.
            Assert.Contains(ReflectHelper.GetControlsArray("ERP", "AddSupplier"), c => c.Name == "txt_Company");
        }
    }
}
