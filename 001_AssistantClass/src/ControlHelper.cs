/*
 * Static helpers for two kinds of work: setting, removing and building items of ASP.NET list-style
 * controls, and showing Windows Forms file and folder dialogs that return the chosen path as a
 * string. Control values are written by reflection, so any control exposing Value, SelectedValue
 * or Checked can be set. Another helper strips unwanted characters from ComboCheckBox text with a
 * regular expression. The methods share no state; OpenFolderOrFileDialog only dispatches to the
 * folder or open-file dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AssistantClass
{
    /// <summary>
    /// 控件助手类
    /// </summary>
    public class ControlHelper
    {
        /// <summary>
        /// 设置下拉列表值
        /// </summary>
        /// <param name="select"></param>
        /// <param name="value"></param>
        public static void SetSelectControlDefaultValue(System.Web.UI.Control select, string value)
        {
            try
            {
                // Properties are tried in a fixed order: Value first, then SelectedValue, then
                // Checked. A control exposing Value never reaches SelectedValue.
                System.Type t = select.GetType();
                PropertyInfo pValue = t.GetProperty("Value");
                if (pValue == null)
                {
                    pValue = t.GetProperty("SelectedValue");
                }
                if (pValue != null)
                {
                    // SetValue passes a string, so a property of another type throws. That
                    // exception, like any other in this method, is swallowed by the empty catch,
                    // and the control is left unchanged.
                    pValue.SetValue(select, value, null);
                }
                else
                {
                    pValue = t.GetProperty("Checked");
                    if (pValue != null)
                    {
                        bool isChecked;
                        // A failed TryParse leaves isChecked false, so only text such as "true" or
                        // "True" checks the control; "1" or "yes" unchecks it.
                        bool.TryParse(value, out isChecked);
                        pValue.SetValue(select, isChecked, null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除下拉里面值项
        /// </summary>
        /// <param name="items"></param>
        /// <param name="value"></param>
        public static ListItem[] DeleteListItemValue(ListItem[] items, string value)
        {
            // The value test is an ordinal, case-sensitive Equals, so "a" does not remove "A".
            // Every matching item is dropped, not just the first, and the input array itself is
            // not changed.
            IList<ListItem> nList = new List<ListItem>();
            foreach (ListItem item in items)
            {
                if (!item.Value.Equals(value))
                {
                    nList.Add(item);
                }
            }
            // Copies the kept items, in their original order, into an array of exactly the kept
            // count.
            ListItem[] nListItem = new ListItem[nList.Count];
            int index = 0;
            foreach (ListItem item in nList)
            {
                nListItem[index] = item;
                index++;
            }
            return nListItem;
        }

        /// <summary>
        /// 下拉框 列表值删除
        /// </summary>
        /// <param name="select"></param>
        /// <param name="value"></param>
        public static void DeleteSelectControlValue(System.Web.UI.Control select, string value)
        {
            // FindByValue returns only the first item with that value, so each call removes at
            // most one item. Controls of any other type are left untouched without error.
            if (select is HtmlSelect)
            {
                HtmlSelect selectt = (HtmlSelect)select;
                var item = selectt.Items.FindByValue(value);
                if (item != null)
                {
                    selectt.Items.Remove(item);
                }
            }
            else if (select is System.Web.UI.WebControls.DropDownList)
            {
                DropDownList selectt = (DropDownList)(select);
                var item = selectt.Items.FindByValue(value);
                if (item != null)
                {
                    selectt.Items.Remove(item);
                }
            }
            else if (select is RadioButtonList)
            {
                RadioButtonList selectt = (RadioButtonList)select;
                var item = selectt.Items.FindByValue(value);
                if (item != null)
                {
                    selectt.Items.Remove(item);
                }
            }
            else if (select is System.Web.UI.WebControls.ListBox)
            {
                System.Web.UI.WebControls.ListBox selectt = (System.Web.UI.WebControls.ListBox)select;
                var item = selectt.Items.FindByValue(value);
                if (item != null)
                {
                    selectt.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// 根据字符串数组，转列表
        /// </summary>
        /// <param name="data">对象</param>
        /// <param name="startindex">开始下标</param>
        /// <param name="length">长度</param>
        /// <returns></returns>
        public static ListItem[] GenerateListItem(string[] data, int startindex, int length)
        {
            // Slots past the end of data stay null. Example: three strings, startindex 2 and
            // length 2 give an array of three: data[0], data[2], then null. With startindex 0,
            // data[0] appears twice.
            var list = new ListItem[length + 1];
            list[0] = new ListItem(data[0], "0");
            // Slot 0 always holds data[0] with value "0", and data must not be empty; the items
            // from startindex follow it, each with its own index as value. Example: five strings,
            // startindex 2, length 2 give data[0], data[2] and data[3] with values "0", "2", "3".
            for (int i = startindex; i < data.Length && i < startindex + length; i++)
            {
                list[i - startindex + 1] = new ListItem(data[i], i.ToString());
            }
            return list;
        }

        /// <summary>
        /// 根据字符串数组，转列表
        /// </summary>
        /// <param name="data">对象</param>
        /// <returns></returns>
        public static ListItem[] GenerateListItem(string[] data)
        {
            // Each item's value is its position as text: {"A","B"} gives ("A","0") and ("B","1").
            // An empty array yields an empty array.
            var list = new ListItem[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                list[i] = new ListItem(data[i], i.ToString());
            }
            return list;
        }

        /// <summary>
        ///  处理ComboCheckBox删除多余正则式
        /// </summary>
        /// <param name="checkValue"></param>
        /// <returns></returns>
        public static string GetComboCheckBoxValue(string checkValue)
        {
            // A null pattern makes the two-argument overload fall back to its built-in character
            // filter.
            return GetComboCheckBoxValue(checkValue, null);
        }

        /// <summary>
        /// 处理ComboCheckBox删除多余正则式
        /// </summary>
        /// <param name="checkValue"></param>
        /// <param name="regex"></param>
        /// <returns></returns>
        public static string GetComboCheckBoxValue(string checkValue, string regex)
        {
            // A caller's pattern marks what to delete: every match is replaced with nothing,
            // ignoring case.
            if (!string.IsNullOrEmpty(regex))
            {
                return Regex.Replace(checkValue, regex, "", RegexOptions.IgnoreCase);
            }
            else
                return Regex.Replace(checkValue, @"[^0-9a-zA-Z\u4e00-\u9fa5,\-|#]+", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 打开文件对话框
        /// </summary>
        /// <param name="fileType">文件类型</param>
        /// <returns></returns>
        public static string OpenFileDialog(string fileType)
        {
            string returnPath = string.Empty;
            // Windows Forms dialogs need an STA thread, and ShowDialog throws on other threads.
            // Multiselect is on, but only FileName is read, which holds the first selected file.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Title = "请选择文件";
            // The filter uses "description|pattern" pairs, and a malformed string throws when
            // assigned.
            openFileDialog.Filter = !string.IsNullOrEmpty(fileType) ? fileType : "所有文件(*.*)|*.*";
            // Any result other than OK, such as Cancel, leaves the empty string as the return
            // value.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                returnPath = openFileDialog.FileName;
            }
            return returnPath;
        }

        /// <summary>
        /// 保存对话框
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static string ShowSaveFileDialog(string fileType)
        {
            string path = "";
            string strFileName = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = !string.IsNullOrEmpty(fileType) ? fileType : "所有文件(*.*)|*.*";
            // FilterIndex is one-based, so the first filter pair is preselected. RestoreDirectory
            // puts the process's current directory back after the dialog closes.
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                path = sfd.FileName;
                strFileName = path.Substring(path.LastIndexOf("\\") + 1);
            }
            return path + (string.IsNullOrEmpty(strFileName) ? "\\" + strFileName : string.Empty);
        }

        /// <summary>
        /// 保存对话框不带文件路径
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static string ShowSaveFileDialogEx(string fileType)
        {
            string path = "";
            string strFileName = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = !string.IsNullOrEmpty(fileType) ? fileType : "所有文件(*.*)|*.*";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                path = sfd.FileName;
                // Splits on the last backslash or forward slash, so "C:\out\a.xls" yields "a.xls".
                // Cancelling returns an empty string.
                strFileName = path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            }
            return strFileName;
        }

        /// <summary>
        /// 打开文件夹对话框
        /// </summary>
        /// <returns></returns>
        public static string OpenFolderDialog()
        {
            string returnPath = string.Empty;
            FolderBrowserDialog ofd = new FolderBrowserDialog();
            ofd.Description = "选择文件夹";
            // SelectedPath is read only on OK, so cancelling returns an empty string.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                returnPath = ofd.SelectedPath;
            }
            return returnPath;
        }

        /// <summary>
        /// 选择文件夹或文件目录
        /// </summary>
        /// <param name="fileType"></param>
        /// <param name="isSelectFolder"></param>
        /// <returns></returns>
        public static string OpenFolderOrFileDialog(string fileType = "", bool isSelectFolder = true)
        {
            // With the defaults, a folder is chosen and fileType is ignored. Passing false shows
            // the open-file dialog with fileType as its filter.
            if (isSelectFolder)
                return OpenFolderDialog();
            else
                return OpenFileDialog(fileType);
        }

    }
}
