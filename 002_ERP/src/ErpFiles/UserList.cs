/*
 * Shows the saved users in a grid and lets the user add, edit or delete them, saving the whole
 * list back to a single config entry after each change. Init reads the "UserInfo" value, splits it
 * into records on '△' and fields on '▲', and binds the resulting list to the grid. Each button
 * handler changes the in-memory list, rebuilds the string in that same format, stores it through
 * Config, and calls Init again to reload. Init must run before the buttons are used, because
 * Config is loaded only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AssistantClass;


namespace ERP.ErpFiles
{
    public partial class UserList : Form
    {
        #region Constructors

        /// <summary>
        ///     构造函数.
        /// </summary>
        public UserList()
        {
            InitializeComponent();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Loaded in Init; every handler writes the rebuilt user string through its "UserInfo" key.
        /// </summary>
        public ConfigFileHelper Config = null;
        /// <summary>
        /// Bound to the grid as its DataSource, so grid row positions match list positions, which
        /// the edit and delete handlers rely on.
        /// </summary>
        private List<ComboboxSelectItem> lcsi = new List<ComboboxSelectItem>();
        private string _userNames = string.Empty;

        #endregion

        #region Methods

        public void Init()
        {
            try
            {
                // A new list each time, so a reload after a change holds only what is now stored
                // in the config.
                lcsi = new List<ComboboxSelectItem>();
                ComboboxSelectItem comboboxSelectItem = null;

                Config = ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath);
                if (null != Config)
                {
                    var list = new List<string>();
                    _userNames = Config["UserInfo"];
                    if (!string.IsNullOrEmpty(_userNames))
                    {
                        // For example, "a▲p▲1△b▲q▲2" yields two records with fields name, password
                        // and the third flag. Records without '▲' are skipped, and only kept
                        // records advance i, so Index counts kept records from 1.
                        list = _userNames.Split('△').ToList();
                        var i = 1;
                        foreach (var userInfo in list)
                        {
                            comboboxSelectItem = new ComboboxSelectItem();
                            if (!string.IsNullOrEmpty(userInfo) && userInfo.Contains('▲'))
                            {
                                var userAndpasswordAndIsMindPassWord = userInfo.Split('▲');
                                comboboxSelectItem.Name = userAndpasswordAndIsMindPassWord[0];
                                comboboxSelectItem.PassWord = userAndpasswordAndIsMindPassWord[1];
                                comboboxSelectItem.IsMindPassWord = userAndpasswordAndIsMindPassWord[2];
                                comboboxSelectItem.Index = i;
                                lcsi.Add(comboboxSelectItem);
                                i = i + 1;
                            }
                        }
                    }
                }
                // With column generation off, only the two designer columns appear, mapped here to
                // Name and PassWord; IsMindPassWord and Index are not shown.
                gv1.AutoGenerateColumns = false;
                gv1.DataSource = lcsi;
                gv1.Columns["dc_UserName"].DataPropertyName = "Name";
                gv1.Columns["dc_PassWord"].DataPropertyName = "PassWord";
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        ///     添加用户.
        /// </summary>
        /// <param name="sender">事件属性.</param>
        /// <param name="e">事件属性.</param>
        private void btn_add_Click(object sender, EventArgs e)
        {
            try
            {
                var ua = new UserAdd();
                ua.StartPosition = FormStartPosition.CenterScreen;
                ua.ShowDialog();
                if (ua.DialogResult == DialogResult.OK)
                {
                    var str = string.Empty;
                    // The new entry always gets the flag "2". Its Index is the count before
                    // adding, i.e. its list position; Init renumbers it on reload.
                    ua.Csi.IsMindPassWord = "2";
                    ua.Csi.Index = lcsi.Count;
                    lcsi.Add(ua.Csi);
                    foreach (var comboboxSelectItem in lcsi)
                    {
                        // Each record ends with '△', so the trailing one is trimmed after the
                        // loop: "a▲p▲1△b▲q▲2△" becomes "a▲p▲1△b▲q▲2".
                        str = str + comboboxSelectItem.Name + "▲" + comboboxSelectItem.PassWord + "▲" + comboboxSelectItem.IsMindPassWord + "△";
                    }
                    str = str.TrimEnd('△');
                    Config["UserInfo"] = str;
                    // Reloads from the just-written config so the grid shows the saved state.
                    Init();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        ///     修改用户.
        /// </summary>
        /// <param name="sender">事件属性.</param>
        /// <param name="e">事件属性.</param>
        private void btn_modify_Click(object sender, EventArgs e)
        {
            try
            {
                if (gv1.SelectedRows.Count == 0)
                {
                    MessageBox.Show("请选择一条记录", GlobalConfig.ToolTipContent);
                    return;
                }
                var ue = new UserEdit();
                ue.StartPosition = FormStartPosition.CenterScreen;
                // The first selected row's index is used directly as the list index, since the
                // grid rows follow the bound list's order.
                ue.Csi = lcsi[gv1.SelectedRows[0].Index];
                ue.Init();
                ue.ShowDialog();
                if (ue.DialogResult == DialogResult.OK)
                {
                    var str = string.Empty;
                    // The edited item replaces the original at the same position, keeping list
                    // order and hence the stored order.
                    lcsi[gv1.SelectedRows[0].Index] = ue.Csi;
                    foreach (var comboboxSelectItem in lcsi)
                    {
                        str = str + comboboxSelectItem.Name + "▲" + comboboxSelectItem.PassWord + "▲" + comboboxSelectItem.IsMindPassWord + "△";
                    }
                    str = str.TrimEnd('△');
                    Config["UserInfo"] = str;
                    Init();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (gv1.SelectedRows.Count == 0)
                {
                    MessageBox.Show("请选择一条记录", GlobalConfig.ToolTipContent);
                }
                else
                {
                    if (MessageBox.Show("确定删除该条记录吗？", GlobalConfig.ToolTipContent, MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        var i = new List<int>();
                        // This is the same list Init bound, so removals here change what is saved
                        // below.
                        lcsi = gv1.DataSource as List<ComboboxSelectItem>;
                        foreach (DataGridViewRow selectedRow in gv1.SelectedRows)
                        {
                            i.Add(selectedRow.Index);
                        }
                        // Indexes are removed highest first so earlier removals do not shift the
                        // rest; with rows 1 and 3 selected, 3 is removed before 1.
                        i.Sort();
                        i.Reverse();
                        foreach (var item in i)
                        {
                            lcsi.RemoveAt(item);
                        }
                        var str = string.Empty;
                        foreach (var comboboxSelectItem in lcsi)
                        {
                            str = str + comboboxSelectItem.Name + "▲" + comboboxSelectItem.PassWord + "▲" + comboboxSelectItem.IsMindPassWord + "△";
                        }
                        str = str.TrimEnd('△');
                        Config["UserInfo"] = str;
                        // Reloading rebinds the grid so the removed rows disappear.
                        Init();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        ///     密码列只显示掩码.
        /// </summary>
        private void gv1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the password column is masked, and any non-null value shows six asterisks
            // whatever its length; the bound data is unchanged.
            if (e.ColumnIndex == dc_PassWord.Index && e.Value != null)
            {
                e.Value = "******";
            }
        }

        private void UserList_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees this key before the grid because KeyPreview is set on the form.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        #endregion
    }
}
