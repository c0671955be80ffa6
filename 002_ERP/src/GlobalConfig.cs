/*
 * Holds shared static settings for the application: data file names, message strings and the
 * installed input languages. It also has WinForms helpers that check numeric text boxes, split a
 * delimited string into ComboboxSelectItem lists, and bind such lists to combo boxes. A list
 * filled by BindingData is meant for BindingCombobox, which shows each item's Name and uses its
 * Index as the value. LocalLanguageList stays null until GetAllInstalledInputLanguages has run.
 */
namespace ERP
{
    using AssistantClass;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// 全局配置类
    /// </summary>
    public class GlobalConfig
    {
        public static string ConfigFilePath = "配置文件.data";
        /// <summary>
        /// 货品信息文件名称
        /// </summary>
        public static string GoodInfoFileName = "goda.cdlx";
        /// <summary>
        /// 采购货品文件名称
        /// </summary>
        public static string PurchaseGoodFileName = "cada.cdlx";
        /// <summary>
        /// 入库货品文件名称
        /// </summary>
        public static string InputGoodFileName = "ipda.cdlx";
        /// <summary>
        /// 货品供应商信息文件名称
        /// </summary>
        public static string SupplierInfoFileName = "suda.cdlx";
        /// <summary>
        /// 本机安装的输入法语言列表
        /// </summary>
        public static InputLanguageCollection LocalLanguageList { get; set; }
        #region 提示信息
        public static string SystemErrorMessage = "系统错误，已为您自动跳过";
        public static string ToolTipContent = "提示";
        public static string SaveSuccessMessage = "保存成功";
        public static string DeleteSuccessMessage = "删除成功";
        public static string ExportSuccessMessage = "导出成功";
        public static string ImportSuccessMessage = "导入成功";
        public static string AddSuccessMessage = "添加成功";
        public static string ModifySuccessMessage = "修改成功";
        public static string RefreshSuccessMessage = "刷新成功";
        public static string SogoInputMethod = "中文(简体) - 搜狗拼音输入法";
        #endregion
        /// <summary>
        /// 获取本机安装的输入法列表
        /// </summary>
        public static void GetAllInstalledInputLanguages()
        {
            // Stores the collection the platform reports for the installed input languages.
            LocalLanguageList = System.Windows.Forms.InputLanguage.InstalledInputLanguages;
        }
        #region 从TextBox中返回输入的文本
        /// <summary>从TextBox中返回输入的文本，如果不是数字格式，就变为粉红色背景</summary>
        /// <param name="box">TextBox输入框</param>
        /// <returns>验证结果</returns>
        public static string ValidateNumber(System.Windows.Forms.TextBox box)
        {
            string result = string.Empty;

            // Empty text counts as valid: the result stays empty and the background is left as it
            // is.
            if (!string.IsNullOrEmpty(box.Text))
            {
                // On non-numeric text the box turns pink and takes focus, and the message is
                // returned. Callers treat a non-empty result as a failure.
                if (!TypeConvertHelper.IsNumber(box.Text))
                {
                    box.BackColor = Color.Pink;
                    box.Focus();
                    result = "请输入数字";
                }
                else
                {
                    // Resets the background so a box flagged earlier is cleared once the input is
                    // corrected.
                    box.BackColor = Color.White;
                }
            }
            return result;
        } 
        #endregion
        #region 绑定下拉框
        /// <summary>
        /// 绑定下拉框
        /// </summary>
        public static void BindingCombobox(ComboBox cbx, List<ComboboxSelectItem> lcsiData, int defaultIndex = -1)
        {
            cbx.DataSource = lcsiData;
            // These member names must match the Name and Index properties set in BindingData.
            cbx.DisplayMember = "Name";
            cbx.ValueMember = "Index";
            // Selects defaultIndex after binding; the default -1 leaves nothing chosen until the
            // user picks an item.
            cbx.SelectedIndex = defaultIndex;
        }
        #endregion

        #region 提取数据
        /// <summary>
        /// 提取数据到列表中
        /// </summary>
        public static void BindingData(string value, int startIndex, List<ComboboxSelectItem> listData, ComboboxSelectItem csi)
        {
            // A null or empty value leaves listData unchanged, so its earlier items stay.
            if (!string.IsNullOrEmpty(value))
            {
                // 清空列表
                listData.Clear();
                // The placeholder always takes Index 0. For example, startIndex 1 with "a△b" gives
                // 0 placeholder, 1 "a", 2 "b".
                listData.Add(new ComboboxSelectItem() { Index = 0, Name = "—请选择—" });

                // Consecutive separators produce items with empty names.
                List<string> lsDataItems = value.Split('△').ToList();
                foreach (string item in lsDataItems)
                {
                    // Reassigning the parameter does not change the caller's variable; each item
                    // is a new object.
                    csi = new ComboboxSelectItem();
                    csi.Name = item;
                    csi.Index = startIndex;
                    listData.Add(csi);
                    startIndex++;
                }
            }
        }
        #endregion
    }
}
