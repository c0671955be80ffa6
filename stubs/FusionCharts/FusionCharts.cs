// 替身（stand-in）：FusionCharts 的 .NET 渲染类 InfoSoftGlobal.FusionCharts。真正的库无可用包，
// 这里只生成在页面中显示该图表文件（Flash）的 object/embed 标记，图表本身由浏览器中的图表文件绘制。
namespace InfoSoftGlobal
{
    /// <summary>
    /// 图表 HTML 生成
    /// </summary>
    public class FusionCharts
    {
        /// <summary>
        /// 生成显示图表的 HTML（object/embed 标记）
        /// </summary>
        /// <param name="chartSWF">图表文件路径</param>
        /// <param name="strURL">数据地址（没有 XML 数据时使用）</param>
        /// <param name="strXML">图表 XML 数据</param>
        /// <param name="chartId">图表 Id</param>
        /// <param name="chartWidth">宽度</param>
        /// <param name="chartHeight">高度</param>
        /// <param name="debugMode">是否调试模式</param>
        public static string RenderChartHTML(string chartSWF, string strURL, string strXML, string chartId, string chartWidth, string chartHeight, bool debugMode)
        {
            string data = string.IsNullOrEmpty(strXML) ? "&dataURL=" + strURL : "&dataXML=" + strXML;
            string flashVars = ("&chartWidth=" + chartWidth + "&chartHeight=" + chartHeight + "&debugMode=" + (debugMode ? "1" : "0") + data).Replace("\"", "&quot;");
            return "<!-- 图表 " + chartId + " -->\r\n"
                + "<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" id=\"" + chartId + "\">\r\n"
                + "<param name=\"movie\" value=\"" + chartSWF + "\" />\r\n"
                + "<param name=\"FlashVars\" value=\"" + flashVars + "\" />\r\n"
                + "<param name=\"quality\" value=\"high\" />\r\n"
                + "<embed src=\"" + chartSWF + "\" FlashVars=\"" + flashVars + "\" quality=\"high\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" name=\"" + chartId + "\" type=\"application/x-shockwave-flash\" />\r\n"
                + "</object>";
        }
    }
}
