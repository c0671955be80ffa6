/*
 * Builds the markup a FusionCharts page needs: a graph element with attribute text and set
 * children, which is passed to InfoSoftGlobal.FusionCharts.RenderChartHTML along with a chart file
 * under ../FusionCharts/Charts/. The static properties hold caption, axis-name, currency-prefix
 * and size settings. The two- and three-argument CreateCharts overloads read these settings, so
 * they are shared by every caller in the process and must be set first. The eight-argument
 * overload takes its settings as parameters plus a contentXml body. CreateXML turns a DataView
 * into set elements that fit that body.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Data;
using System.Security;

namespace AssistantClass
{
    public class FusionChartsHelper
    {
        /// <summary>
        /// Appended as raw text inside the graph start tag, so a value must itself be attribute
        /// text beginning with a space, such as " caption='Sales'". The empty default adds nothing.
        /// Because the field is static, every caller in the process shares the one value.
        /// </summary>
        private static string _caption = string.Empty;
        /// <summary>
        /// 图表标题
        /// </summary> 
        public static string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value; ;
            }
        }

        /// <summary>
        /// Follows the same raw-append rule as the caption. The three-argument CreateCharts writes
        /// it into the start tag unchanged, straight after the caption text.
        /// </summary>
        private static string _xAxisName = string.Empty;
        /// <summary>
        /// X轴名称 
        /// </summary> 
        public static string xAxisName
        {
            get
            {
                return _xAxisName;
            }
            set
            {
                _xAxisName = value;
            }
        }
        /// <summary>
        /// Written after the x-axis text. When caption and both axis names are empty, the start tag
        /// carries only its two fixed attributes.
        /// </summary>
        private static string _yAxisName = string.Empty;
        /// <summary>
        /// Y轴名称   
        /// </summary> 
        public static string yAxisName
        {
            get
            {
                return _yAxisName;
            }
            set
            {
                _yAxisName = value;
            }
        }


        /// <summary>
        /// Only the two-argument CreateCharts reads this, and it forwards the value. The
        /// three-argument overload takes the flag as a parameter and does not look here.
        /// </summary>
        private static bool _isMoneyShow = false;
        /// <summary>
        /// 显示前缀（是否显示￥符号）  
        /// </summary> 
        public static bool IsMoneyShow
        {
            get
            {
                return _isMoneyShow;
            }
            set
            {
                _isMoneyShow = value;
            }
        }


        /// <summary>
        /// The two- and three-argument overloads pass this string unchanged as the width argument
        /// of RenderChartHTML, so the default reaches it as "100%".
        /// </summary>
        private static string _chartWidth = "100%";
        /// <summary>
        /// 图表宽
        /// </summary> 
        public static string ChartWidth
        {
            get
            {
                return _chartWidth;
            }
            set
            {
                _chartWidth = value;
            }
        }
        /// <summary>
        /// Passed unchanged as the height argument, in the same way as ChartWidth.
        /// </summary>
        private static string _chartHeight = "100%";
        /// <summary>
        /// 图表高
        /// </summary> 
        public static string ChartHeight
        {
            get
            {
                return _chartHeight;
            }
            set
            {
                _chartHeight = value;
            }
        }

        /// <summary>
        /// Passes null for caption and both axis names, so the start tag holds only
        /// decimalPrecision and formatNumberScale before contentXml goes inside it.
        /// </summary>
        public static string CreateCharts(string charts, int chartId, string contentXml, string width, string height)
        {
            return CreateCharts(charts, chartId, null, null, null, contentXml, width, height);
        }

        /// <summary>
        /// 创建需要显示的图
        /// </summary>
        /// <param name="charts">图表名称，如：Pie3D.swf</param>
        /// <param name="chartId">图表Id，用于区分同一页面上的图形</param>
        /// <param name="charName">图表名称</param>
        /// <param name="xName">X轴名称</param>
        /// <param name="yName">Y轴名称</param>
        /// <param name="contentXml">内容Xml，包括项名和值：如值的前后缀，比例，值单位等</param>
        /// <param name="width">Float类型的宽度值，像素或百分比</param>
        /// <param name="height">Float类型的高度，像素或百分比</param>
        /// <returns></returns>
        public static string CreateCharts(string charts, int chartId, string charName, string xName, string yName, string contentXml, string width, string height)
        {
            // Each optional piece is appended as it stands. charName, xName and yName must
            // therefore already be attribute text with a leading space, such as "
            // xAxisName='Month'". A bare word would run into the preceding attribute and break the
            // tag.
            StringBuilder strSetXML = new StringBuilder();
            // The start tag is left open here so that optional attribute text can be added before
            // the closing ">".
            strSetXML.Append("<graph decimalPrecision='2' formatNumberScale='0'");
            if (!string.IsNullOrEmpty(charName))
            {
                strSetXML.Append(charName);
            }
            if (!string.IsNullOrEmpty(xName))
            {
                strSetXML.Append(xName);
            }
            if (!string.IsNullOrEmpty(yName))
            {
                strSetXML.Append(yName);
            }
            strSetXML.Append(">");
            // contentXml goes in between the tags as given, with no escaping. CreateXML output, a
            // run of set elements, fits here. A null or empty string appends nothing and gives a
            // graph with no sets.
            strSetXML.Append(contentXml);
            strSetXML.Append("</graph>");
            // The chart file name is appended to a fixed relative folder, so a value such as
            // "Pie3D.swf" resolves against the page's location. The XML travels inline as the
            // third argument, and the decimal text of chartId becomes the chart's id.
            return InfoSoftGlobal.FusionCharts.RenderChartHTML("../FusionCharts/Charts/" + charts, "", strSetXML.ToString(), chartId.ToString(), width, height, false);
        }

        /// <summary>
        /// 创建需要显示的图（先设置图表：FusionChartsHelper的属性，再调用该方法）
        /// </summary>
        /// <param name="charts">图表名称，如：Pie3D.swf</param>
        /// <param name="chartId">图表Id，用于区分同一页面上的图形</param>
        /// <returns></returns>
        public static string CreateCharts(string charts, int chartId)
        {
            // Forwards the static IsMoneyShow, so the currency prefix follows whatever value was
            // last set on the class.
            return CreateCharts(charts, chartId, IsMoneyShow);
        }

        public static string CreateCharts(string charts, int chartId, bool isMoneyShow)
        {
            StringBuilder strSetXML = new StringBuilder();
            strSetXML.Append("<graph decimalPrecision='2' formatNumberScale='0'");
            // The prefix attribute carries its own leading space, so it can sit directly after the
            // fixed attributes.
            if (isMoneyShow)
            {
                strSetXML.Append(" numberPrefix='¥'");
            }
            // These three static strings go in raw and in this order. Each must be empty or
            // complete attribute text starting with a space.
            strSetXML.Append(FusionChartsHelper.Caption);
            strSetXML.Append(FusionChartsHelper.xAxisName);
            strSetXML.Append(FusionChartsHelper.yAxisName);
            strSetXML.Append(">");
            // The end tag follows the start tag directly, so this overload yields a graph element
            // with settings but no set children.
            strSetXML.Append("</graph>");
            // chartId becomes the element id and the size comes from ChartWidth and ChartHeight.
            return InfoSoftGlobal.FusionCharts.RenderChartHTML("../FusionCharts/Charts/" + charts, "", strSetXML.ToString(), chartId.ToString(), ChartWidth, ChartHeight, false);
        }


        /// <summary>
        /// 生成图表数据Xml
        /// </summary>
        /// <param name="xName">x轴属性值</param>
        /// <param name="yName">y轴显示值</param>
        /// <param name="source">数据源</param>
        /// <param name="showCount">显示项数</param>
        /// <param name="count">实显示项数</param>
        /// <returns></returns>
        public static string CreateXML(string xName, string yName, DataView source, int? showCount, out int? count)
        {

            // Set first so that count is 0 on the empty-name and null-source paths, where nothing
            // else assigns it.
            count = 0;
            // Stays true when one of the typed group-and-sum branches handles the column pair. An
            // unmatched pair sets it false, which sends control to the row-by-row fallback at the
            // end.
            bool isCode = true;
            string result;
            // If either column name is empty, all work is skipped: the result is an empty string
            // and count stays 0.
            if (string.IsNullOrEmpty(xName) || string.IsNullOrEmpty(yName))
            {
                result = string.Empty;
            }
            else
            {
                isCode = true;
                // Position counter for showCount. Only one branch runs per call, so it starts from
                // 0 wherever it is used. It advances only when showCount has a value, because the
                // || stops before index++ when showCount is null.
                int index = 0;//序标
                StringBuilder strXML = new StringBuilder();
                // With a null source the result is an empty string. Otherwise the outer tests run
                // in this order: x DateTime, y DateTime, x string, y string, x int, x decimal, x
                // long. The first match picks the grouping column, and the inner test on the other
                // column picks decimal, int or long summing. For example, a DateTime x with a
                // DateTime y enters the first branch, finds no numeric y and falls back.
                if (source != null)
                {
                    // ToTable copies the rows the view currently exposes, keeping its filter and
                    // sort. The grouping therefore sees the same rows in the same order as the
                    // fallback loop. A name that is not a column makes Columns[...] return null,
                    // and reading DataType on it then throws.
                    DataTable tempTable = source.ToTable();
                    //X轴为时间
                    if (tempTable.Columns[xName].DataType.Equals(typeof(DateTime)))
                    {
                        #region 
                        // Groups rows by the nullable date in x and sums the decimal y of each
                        // group. Groups keep the order of each key's first row, and rows with a
                        // null date form one group whose name is written empty. Sum skips null
                        // cells and gives 0 for a group where every y is null. Example: rows (d1,
                        // 5), (d2, 3), (d1, 2) give two sets, d1 with 7, then d2 with 3.
                        if (tempTable.Columns[yName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<Decimal?>(yName))
                                });
                            // count is the number of distinct x values, taken before showCount
                            // trims the output, so it can exceed the number of sets written. Each
                            // ToList call runs the grouping again over the same unchanged table,
                            // giving the same list every time.
                            count = q.ToList().Count;
                            // An empty table gives no groups, so count stays 0 and nothing is
                            // appended.
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    // The post-increment compares before counting. With showCount
                                    // 3 and five groups, indexes 0, 1 and 2 pass and the last two
                                    // groups are skipped. A showCount of 0 or below writes no
                                    // sets.
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        // Both texts come from ToString, so dates and decimal sums
                                        // follow the current culture's format.
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(int)))
                        {
                            // Same grouping as the decimal case, but the int Sum is checked
                            // arithmetic. A group whose y values add up past int.MaxValue throws
                            // OverflowException instead of wrapping.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<int?>(yName))
                                });
                            // count again counts distinct dates, null included as one group.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(long)))
                        {
                            // The long Sum is checked too and throws OverflowException past
                            // long.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<long?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A DateTime x with any other y type, such as double, string or
                            // DateTime, goes to the raw-row fallback instead.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[yName].DataType.Equals(typeof(DateTime)))
                    {
                        #region 
                        // Reached only when x is not DateTime and y is. Rows are grouped by the y
                        // date and the x column is summed. The name attribute still carries the x
                        // side (the sum) and value carries the y side (the date text). Example: x
                        // values 5 and 2 on date d1 give one set with name 7 and value set to d1's
                        // text.
                        if (tempTable.Columns[xName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<Decimal?>(xName)),
                                    name = m.Key.t1
                                });
                            // Here count is the number of distinct y dates, not x values.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        // a1 and a2 swap sources compared with the x-DateTime
                                        // branch, so the summed x lands in name and the date in
                                        // value.
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[xName].DataType.Equals(typeof(int)))
                        {
                            // Sums int x values per date; the checked Sum throws OverflowException
                            // past int.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<int?>(xName)),
                                    name = m.Key.t1
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[xName].DataType.Equals(typeof(long)))
                        {
                            // The long variant, again checked against long.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<DateTime?>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<long?>(xName)),
                                    name = m.Key.t1
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A DateTime y with an x outside decimal, int and long falls back to
                            // raw rows. A string x never reaches the string branch below in that
                            // case, because this test comes first.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[xName].DataType.Equals(typeof(string)))
                    {
                        #region 
                        // Groups by the x text with the default string comparison, which is
                        // ordinal and case-sensitive, so "a" and "A" give separate sets. Null
                        // texts form one group with an empty name.
                        if (tempTable.Columns[yName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<Decimal?>(yName))
                                });
                            // count covers every distinct text, counting null as one.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        // Escape turns <, >, &, " and ' into entities, so "A&B" is
                                        // written as "A&amp;B" and an apostrophe in the text
                                        // cannot end the attribute early. The value side is a
                                        // number's ToString and is written as it is.
                                        strXML.Append("<set name='" + SecurityElement.Escape(a1) + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(int)))
                        {
                            // Int sums per text are checked and throw OverflowException on
                            // overflow.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<int?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + SecurityElement.Escape(a1) + "' value='" + a2 + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(long)))
                        {
                            // Long sums per text, checked in the same way.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<long?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + SecurityElement.Escape(a1) + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A string x with a y such as double or string takes the fallback,
                            // which escapes both the name and the value text.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[yName].DataType.Equals(typeof(string)))
                    {
                        #region 
                        // Reached when neither column is DateTime, x is not string and y is
                        // string. Rows are grouped by the y text and x is summed. The name
                        // attribute holds the sum and the value attribute holds the y text.
                        if (tempTable.Columns[xName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<Decimal?>(xName)),
                                    name = m.Key.t1
                                });
                            // count is the number of distinct y texts.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        // Escaping moves to the value attribute here, because that
                                        // is where the free text now sits.
                                        strXML.Append("<set name='" + a1 + "' value='" + SecurityElement.Escape(a2) + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[xName].DataType.Equals(typeof(int)))
                        {
                            // Int sums of x per text; the checked Sum throws OverflowException
                            // past int.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<int?>(xName)),
                                    name = m.Key.t1
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + SecurityElement.Escape(a2) + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[xName].DataType.Equals(typeof(long)))
                        {
                            // Long sums of x per text, checked in the same way.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<string>(yName) })
                                .Select(m => new
                                {
                                    value = m.Sum(n => n.Field<long?>(xName)),
                                    name = m.Key.t1
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a2 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a1 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + SecurityElement.Escape(a2) + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A string y with an x such as double or bool goes to the fallback.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[xName].DataType.Equals(typeof(int)))
                    {
                        #region 
                        // Integer x keys: each distinct number becomes one set holding its y sum,
                        // and null keys form one group with an empty name.
                        if (tempTable.Columns[yName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<int?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<Decimal?>(yName))
                                });
                            // count is the number of distinct integers, including the null group.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(int)))
                        {
                            // Int sums per key are checked and throw OverflowException past
                            // int.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<int?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<int?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(long)))
                        {
                            // Long sums per integer key, checked as well.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<int?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<long?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // An int x with a y such as double or DateTime? No: a DateTime y was
                            // caught earlier, so this covers types such as double or bool, which
                            // go to the fallback.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[xName].DataType.Equals(typeof(decimal)))
                    {
                        #region 
                        // Decimal keys group by numeric equality, so 1.0 and 1.00 fall into one
                        // group. The name shows the scale of whichever of those values appeared
                        // first.
                        if (tempTable.Columns[yName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<decimal?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<Decimal?>(yName))
                                });
                            // count is the number of distinct decimal values, which is the same as
                            // the number of sets written when showCount is null.
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(int)))
                        {
                            // Int sums per decimal key, checked for overflow.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<decimal?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<int?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }

                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(long)))
                        {
                            // Long sums per decimal key, checked for overflow.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<decimal?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<long?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A decimal x with any other y, such as double, falls back to raw
                            // rows.
                            isCode = false;
                        }
                        #endregion
                    }
                    else if (tempTable.Columns[xName].DataType.Equals(typeof(long)))
                    {
                        #region 
                        // Long x keys, summed the same way; null keys again share one empty-named
                        // set.
                        if (tempTable.Columns[yName].DataType.Equals(typeof(Decimal)))
                        {
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<long?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<decimal?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(int)))
                        {
                            // Int sums per long key, checked for overflow past int.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<long?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<int?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else if (tempTable.Columns[yName].DataType.Equals(typeof(long)))
                        {
                            // Long sums per long key, checked for overflow past long.MaxValue.
                            var q = tempTable.AsEnumerable()
                                .GroupBy(t => new { t1 = t.Field<long?>(xName) })
                                .Select(m => new
                                {
                                    name = m.Key.t1,
                                    value = m.Sum(n => n.Field<long?>(yName))
                                });
                            count = q.ToList().Count;
                            if (q.ToList().Count > 0)
                            {
                                q.ToList().ForEach((a) =>
                                {
                                    if (showCount == null || showCount.Value > (index++))
                                    {
                                        string a1 = (a.name != null ? a.name.ToString() : string.Empty);
                                        string a2 = (a.value != null ? a.value.ToString() : string.Empty);
                                        strXML.Append("<set name='" + a1 + "' value='" + a2 + "' />");
                                    }
                                });
                            }
                        }
                        else
                        {
                            // A long x with any other y goes to the fallback.
                            isCode = false;
                        }
                        #endregion
                    }
                    else
                    {
                        // An x type with no branch, for example double or bool, falls back to the
                        // raw rows too.
                        isCode = false;
                    }
                    // Handles every column pair the typed branches skip by writing one set per
                    // view row, with no grouping or summing. Repeated x values therefore give
                    // repeated sets, and nothing is added up.
                    if (!isCode)
                    {
                        // Here count is the view's full row count, not a number of distinct
                        // values, and it is set before showCount trims the output.
                        count = source.Count;

                        // Iterates the DataView itself rather than the copied table; the order
                        // matches because ToTable kept the view's order. index is still 0 here,
                        // because no typed branch ran.
                        foreach (DataRowView item in source)
                        {
                            if (showCount == null || showCount.Value > (index++))
                            {
                                // DBNull cells are written as empty attribute text; other values
                                // use their default ToString, escaped for the attribute.
                                strXML.Append("<set name='" + (item[xName] != DBNull.Value ? SecurityElement.Escape(item[xName].ToString()) : string.Empty) + "' value='" + (item[yName] != DBNull.Value ? SecurityElement.Escape(item[yName].ToString()) : string.Empty) + "' />");
                            }
                            else
                            {
                                // Stops at the first row past the limit, so a showCount of 10 on a
                                // 1,000-row view reads only 11 rows.
                                break;
                            }
                        }


                    }
                }
                // If no sets were written, the result is an empty string rather than null.
                result = strXML.ToString();
            }
            return result;
        }
    }
}
