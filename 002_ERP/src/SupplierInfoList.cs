/*
 * Shows supplier records from an Excel file in a read-only grid and lets the user add, modify,
 * delete, filter, import, export and save them. Init reads the file through NPOIHelper into a
 * DataTable, sorts it by company name and binds it to gv1. Add, modify and query open an
 * AddSupplier form that gets this form as ErpEntity. BindingGridData then applies an AddSupplier
 * result: it appends a row, rewrites one, or hides rows that fail the filter. Deletes happen
 * directly on the bound rows. Saving, importing and loading each re-read the stored file and put
 * its reference data under the "SupplierCompany" config key, and closing the form also saves.
 */
using AssistantClass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LayeredSkin.Controls;

namespace ERP
{
    public class SupplierInfoList : Form
    {
        private static Thread RealThread = null;

        private Panel panel1;
        private Panel panel2;
        private DataGridView gv1;
        /// <summary>
        /// The table most recently read. Init and import bind it to gv1, but RealSaveExcel and the
        /// last step of import replace it with a fresh read without rebinding, so afterwards
        /// gv1.DataSource and data_dt can be different tables.
        /// </summary>
        private DataTable data_dt = new DataTable();
        public int CurrentSelectedRowIndex = -1;
        /// <summary>
        /// Set only by Init and import from the loaded table; adds and deletes made later do not
        /// change it.
        /// </summary>
        public int Data_dt_RowsCount = 0;


        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 添加ToolStripMenuItem;
        private ToolStripMenuItem 修改ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ToolStripMenuItem 查询ToolStripMenuItem;
        private ToolStripMenuItem 导入ToolStripMenuItem;
        private ToolStripMenuItem 导出ToolStripMenuItem;
        private ToolStripMenuItem 保存ToolStripMenuItem;
        private LayeredButton btn_save;
        private LayeredButton btn_export;
        private LayeredButton btn_import;
        private LayeredButton btn_query;
        private LayeredButton btn_delete;
        private LayeredButton btn_modify;
        private LayeredButton btn_add;
        private ToolStripMenuItem 刷新ToolStripMenuItem;
        private LayeredButton btn_RefreshForm;
        private Panel panel3;
        private LayeredLabel lbl_TotalCount;
        private LayeredLabel layeredLabel1;
        private DataGridViewTextBoxColumn dc_Index;
        private DataGridViewTextBoxColumn dc_Group;
        private DataGridViewTextBoxColumn dc_Company;
        private DataGridViewTextBoxColumn dc_SupplierName;
        private DataGridViewTextBoxColumn dc_Mobile;
        private DataGridViewTextBoxColumn dc_Telephone;
        private DataGridViewTextBoxColumn dc_Email;
        private DataGridViewTextBoxColumn dc_QQ_Number;
        private DataGridViewTextBoxColumn dc_Address;
        private DataGridViewTextBoxColumn dc_SupplierName2;
        private DataGridViewTextBoxColumn dc_SupplierName3;
        private DataGridViewTextBoxColumn dc_SupplierName4;
        private DataGridViewTextBoxColumn dc_OtherInfo;
        private DataGridViewTextBoxColumn dc_RemarkInfo;

        /// <summary>
        /// Filled by GetCurrentRow with the selected rows converted to Supplier objects; the modify
        /// path reads only the first entry.
        /// </summary>
        private List<Supplier> gilCurr = new List<Supplier>();

        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because Init uses gv1 and contextMenuStrip1, which it
        /// creates.
        /// </summary>
        public SupplierInfoList()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Writes the table bound to gv1, not data_dt, to the stored file, then reads that file
        /// back only to get its reference data. Exceptions are not caught here; the save button and
        /// FormClosing handle them.
        /// </summary>
        public void RealSaveExcel()
        {
            NPOIHelper.TableToExcelForXLS((DataTable)gv1.DataSource, GlobalConfig.SupplierInfoFileName);
            string result;
            string msg = string.Empty;
            string referenceData = string.Empty;
            data_dt = NPOIHelper.Excel2DataTable(GlobalConfig.SupplierInfoFileName, out result, out msg, out referenceData);

            // 更新配置文件信息
            ConfigFileHelper info = ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath);
            // TrimEnd strips every trailing '△', so "A△B△△" becomes "A△B"; a null or empty
            // referenceData stores an empty string.
            info["SupplierCompany"] = (!string.IsNullOrEmpty(referenceData) ? referenceData.TrimEnd(new char[] { '△' }) : string.Empty);
        }

        /// <summary>
        /// Loads and binds the stored file. The refresh button, the refresh menu item and F5 also
        /// run it, and each run discards unsaved edits and any query filter. On any exception the
        /// error is shown and the grid keeps whatever it was bound to before.
        /// </summary>
        public void Init()
        {
            try
            {
                string result;
                string msg = string.Empty;
                string referenceData = string.Empty;
                data_dt = NPOIHelper.Excel2DataTable(GlobalConfig.SupplierInfoFileName, out result, out msg, out referenceData);
                // Sorting the default view is what orders the grid, because a DataGridView bound
                // to a DataTable shows its DefaultView. A file without a "公司名称" column throws here
                // and ends up in the catch.
                data_dt.DefaultView.Sort = "公司名称" + " desc";

                // Must be false before DataSource is set, or the grid would add a column for every
                // table column beside the designer columns.
                gv1.AutoGenerateColumns = false;
                gv1.DataSource = data_dt;
                // Links the designer columns to table columns by header name; dc_Index gets no
                // mapping, so it stays empty and is hidden anyway.
                GridViewDataBind();
                gv1.ContextMenuStrip = contextMenuStrip1;
                Data_dt_RowsCount = data_dt != null ? data_dt.Rows.Count : 0;
                RefreshTotalNumber(gv1);

                // 更新配置文件信息
                ConfigFileHelper info = ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath);
                info["SupplierCompany"] = (!string.IsNullOrEmpty(referenceData) ? referenceData.TrimEnd(new char[] { '△' }) : string.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }

        }

        /// <summary>
        /// These header names must match the first row of the Excel file as NPOIHelper reads it,
        /// and the same names are used in BindingGridData and GetCurrentRow. A missing column
        /// leaves that grid column empty without an error.
        /// </summary>
        public void GridViewDataBind()
        {
            gv1.Columns["dc_Group"].DataPropertyName = "分组";
            gv1.Columns["dc_Company"].DataPropertyName = "公司名称";
            gv1.Columns["dc_SupplierName"].DataPropertyName = "联系人姓名";
            gv1.Columns["dc_Mobile"].DataPropertyName = "手机";
            gv1.Columns["dc_Telephone"].DataPropertyName = "电话";
            gv1.Columns["dc_Email"].DataPropertyName = "邮箱";
            gv1.Columns["dc_QQ_Number"].DataPropertyName = "QQ";
            gv1.Columns["dc_Address"].DataPropertyName = "公司地址";
            gv1.Columns["dc_SupplierName2"].DataPropertyName = "第二联系人";
            gv1.Columns["dc_SupplierName3"].DataPropertyName = "第三联系人";
            gv1.Columns["dc_SupplierName4"].DataPropertyName = "备用联系人";
            gv1.Columns["dc_OtherInfo"].DataPropertyName = "其他信息";
            gv1.Columns["dc_RemarkInfo"].DataPropertyName = "备注信息";

        }

        /// <summary>
        /// Applies the result of an AddSupplier form: type 1 appends gi as a new row, type 2 writes
        /// gi into dgvrCurr, and type 4 filters rows by gi. Type 3 is not handled here because
        /// UpdateEntityData deletes rows itself.
        /// </summary>
        public void BindingGridData(SupplierInfoList erpEntity, AddSupplier agEntity, int type, Supplier gi, int _selectedRowIndex, int _tableRowsCount, DataGridViewRow dgvrCurr)
        {
            // 添加1；修改2；删除3；查询4 
            if (type == 1)
            {
                // Rows.Add with no values adds a row holding column defaults. The row shows in the
                // grid at once, and the fields set next move it to its sorted place by company
                // name.
                DataRow drEach = ((DataTable)gv1.DataSource).Rows.Add();
                drEach["分组"] = gi.Group;
                drEach["公司名称"] = gi.Company;
                drEach["联系人姓名"] = gi.SupplierName;
                drEach["手机"] = gi.Mobile;
                drEach["电话"] = gi.Telephone;
                drEach["邮箱"] = gi.Email;
                drEach["QQ"] = gi.QQ_Number;
                drEach["公司地址"] = gi.Address;
                drEach["第二联系人"] = gi.SupplierName2;
                drEach["第三联系人"] = gi.SupplierName3;
                drEach["备用联系人"] = gi.SupplierName4;
                drEach["其他信息"] = gi.OtherInfo;
                drEach["备注信息"] = gi.RemarkInfo;
                RefreshTotalNumber(gv1);
                MessageBox.Show(GlobalConfig.AddSuccessMessage, GlobalConfig.ToolTipContent);
            }
            else if (type == 2)
            {
                // dgvrCurr is the row captured when the edit form opened, so the values go to that
                // row even if the selection has changed since; setting a cell value on a bound
                // grid writes through to its DataRow.
                if (gv1.SelectedRows.Count > 0)
                {
                    dgvrCurr.Cells["dc_Group"].Value = gi.Group;
                    dgvrCurr.Cells["dc_Company"].Value = gi.Company;
                    dgvrCurr.Cells["dc_SupplierName"].Value = gi.SupplierName;
                    dgvrCurr.Cells["dc_Mobile"].Value = gi.Mobile;
                    dgvrCurr.Cells["dc_Telephone"].Value = gi.Telephone;
                    dgvrCurr.Cells["dc_Email"].Value = gi.Email;
                    dgvrCurr.Cells["dc_QQ_Number"].Value = gi.QQ_Number;
                    dgvrCurr.Cells["dc_Address"].Value = gi.Address;
                    dgvrCurr.Cells["dc_SupplierName2"].Value = gi.SupplierName2;
                    dgvrCurr.Cells["dc_SupplierName3"].Value = gi.SupplierName3;
                    dgvrCurr.Cells["dc_SupplierName4"].Value = gi.SupplierName4;
                    dgvrCurr.Cells["dc_OtherInfo"].Value = gi.OtherInfo;
                    dgvrCurr.Cells["dc_RemarkInfo"].Value = gi.RemarkInfo;

                    RefreshTotalNumber(gv1);
                    MessageBox.Show(GlobalConfig.ModifySuccessMessage, GlobalConfig.ToolTipContent);
                }
            }
            else if (type == 4)
            {
                // A null gi means no criteria, so every row is shown again in the else branch.
                if (gi != null)
                {
                    bool isOk = true;
                    // A grid row that is the binding's current row cannot be hidden while binding
                    // is active, so binding is suspended around the loop that sets Visible.
                    CurrencyManager myCurrencyManager = (CurrencyManager)this.BindingContext[gv1.DataSource];
                    myCurrencyManager.SuspendBinding();
                    // Mono's SuspendBinding keeps the position, so it is set to -1 here as .NET's
                    // SuspendBinding does, and put back before binding resumes.
                    FieldInfo listPosition = typeof(CurrencyManager).GetField("listposition", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The private field is looked up by name; if the runtime has no such field,
                    // GetField returns null and the next call throws a NullReferenceException,
                    // which a menu handler or double-click handler would report.
                    object lastPosition = listPosition.GetValue(myCurrencyManager);
                    listPosition.SetValue(myCurrencyManager, -1);
                    // Each row is judged on its own: isOk starts true and any failed criterion
                    // clears it, so all non-blank criteria are combined with AND.
                    foreach (DataGridViewRow row in gv1.Rows)
                    {
                        isOk = true;
                        // Exact mode: a criterion is used only when it is not blank after Trim,
                        // and the cell text must equal it exactly. The cell text is not trimmed,
                        // so a cell "ABC " fails the criterion "ABC". Every field of gi must be
                        // non-null, because Trim is called on each.
                        if (agEntity.QueryMode == 2)
                        {
                            if (!string.IsNullOrEmpty(gi.Group.Trim()))
                                if (row.Cells["dc_Group"].Value.ToString() != gi.Group.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Company.Trim()))
                                if (row.Cells["dc_Company"].Value.ToString() != gi.Company.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName.Trim()))
                                if (row.Cells["dc_SupplierName"].Value.ToString() != gi.SupplierName.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Mobile.Trim()))
                                if (row.Cells["dc_Mobile"].Value.ToString() != gi.Mobile.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Telephone.Trim()))
                                if (row.Cells["dc_Telephone"].Value.ToString() != gi.Telephone.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Email.Trim()))
                                if (row.Cells["dc_Email"].Value.ToString() != gi.Email.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.QQ_Number.Trim()))
                                if (row.Cells["dc_QQ_Number"].Value.ToString() != gi.QQ_Number.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Address.Trim()))
                                if (row.Cells["dc_Address"].Value.ToString() != gi.Address.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName2.Trim()))
                                if (row.Cells["dc_SupplierName2"].Value.ToString() != gi.SupplierName2.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName3.Trim()))
                                if (row.Cells["dc_SupplierName3"].Value.ToString() != gi.SupplierName3.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName4.Trim()))
                                if (row.Cells["dc_SupplierName4"].Value.ToString() != gi.SupplierName4.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.OtherInfo.Trim()))
                                if (row.Cells["dc_OtherInfo"].Value.ToString() != gi.OtherInfo.Trim())
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.RemarkInfo.Trim()))
                                if (row.Cells["dc_RemarkInfo"].Value.ToString() != gi.RemarkInfo.Trim())
                                    isOk = false;
                        }
                        else if (agEntity.QueryMode == 1)
                        {
                            if (!string.IsNullOrEmpty(gi.Group.Trim()))
                                if (!row.Cells["dc_Group"].Value.ToString().Contains(gi.Group.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Company.Trim()))
                                if (!row.Cells["dc_Company"].Value.ToString().Contains(gi.Company.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName.Trim()))
                                if (!row.Cells["dc_SupplierName"].Value.ToString().Contains(gi.SupplierName.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Mobile.Trim()))
                                if (!row.Cells["dc_Mobile"].Value.ToString().Contains(gi.Mobile.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Telephone.Trim()))
                                if (!row.Cells["dc_Telephone"].Value.ToString().Contains(gi.Telephone.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Email.Trim()))
                                if (!row.Cells["dc_Email"].Value.ToString().Contains(gi.Email.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.QQ_Number.Trim()))
                                if (!row.Cells["dc_QQ_Number"].Value.ToString().Contains(gi.QQ_Number.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.Address.Trim()))
                                if (!row.Cells["dc_Address"].Value.ToString().Contains(gi.Address.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName2.Trim()))
                                if (!row.Cells["dc_SupplierName2"].Value.ToString().Contains(gi.SupplierName2.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName3.Trim()))
                                if (!row.Cells["dc_SupplierName3"].Value.ToString().Contains(gi.SupplierName3.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.SupplierName4.Trim()))
                                if (!row.Cells["dc_SupplierName4"].Value.ToString().Contains(gi.SupplierName4.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.OtherInfo.Trim()))
                                if (!row.Cells["dc_OtherInfo"].Value.ToString().Contains(gi.OtherInfo.Trim()))
                                    isOk = false;
                            if (!string.IsNullOrEmpty(gi.RemarkInfo.Trim()))
                                if (!row.Cells["dc_RemarkInfo"].Value.ToString().Contains(gi.RemarkInfo.Trim()))
                                    isOk = false;
                        }

                        if (isOk)
                            row.Visible = true;
                        else
                            row.Visible = false;
                    }
                    // Putting the saved position back before ResumeBinding keeps the same current
                    // row as before the filter.
                    listPosition.SetValue(myCurrencyManager, lastPosition);
                    myCurrencyManager.ResumeBinding();
                }
                else
                {
                    foreach (DataGridViewRow row in gv1.Rows)
                    {
                        row.Visible = true;
                    }
                }
                // The label now counts only rows that passed the filter.
                RefreshTotalNumber(gv1);
            }
        }

        /// <summary>
        /// Dispatches an operation code (1 add, 2 modify, 3 delete, 4 query). Add, modify and query
        /// open a modeless AddSupplier form and return at once, so their effect on the grid happens
        /// later; delete finishes here.
        /// </summary>
        public void UpdateEntityData(int type)
        {
            // 添加1；修改2；删除3；查询4 
            if (type == 1)
            {
                AddSupplier agEntity = new AddSupplier();
                agEntity.StartPosition = FormStartPosition.CenterScreen;
                agEntity.OperationType = type;
                // For add, only the current row count is passed; no row or Supplier is given.
                agEntity.TableRowsCount = data_dt.Rows.Count;
                agEntity.ErpEntity = this;
                agEntity.Init();
                agEntity.Show();
            }
            else if (type == 2)
            {
                // Modify needs exactly one selected row; zero or several rows show a message and
                // stop.
                if (gv1.SelectedRows.Count == 0)
                {
                    MessageBox.Show("请选择一条记录", GlobalConfig.ToolTipContent);
                    return;
                }
                else if (gv1.SelectedRows.Count > 1)
                {
                    MessageBox.Show("请选择单条记录修改", GlobalConfig.ToolTipContent);
                    return;
                }

                AddSupplier agEntity = new AddSupplier();
                agEntity.StartPosition = FormStartPosition.CenterScreen;
                // gilCurr is cleared and then refilled from the selection; if the conversion
                // yields no Supplier, an empty Supplier is edited instead.
                gilCurr.Clear();
                GetCurrentRow();
                agEntity.GoodInfoEntity = (gilCurr != null && gilCurr.Count > 0) ? gilCurr[0] : new Supplier();
                agEntity.OperationType = type;
                agEntity.ErpEntity = this;
                // The row itself is handed over so that BindingGridData type 2 can write into it
                // later.
                agEntity.DgvrCurr = gv1.SelectedRows[0];
                agEntity.Init();
                agEntity.Show();
            }
            else if (type == 3)
            {
                // Delete works on any number of selected rows, but only after the user confirms
                // with OK.
                if (gv1.SelectedRows.Count == 0)
                {
                    MessageBox.Show("请选择一条记录", GlobalConfig.ToolTipContent);
                    return;
                }

                if (MessageBox.Show("确定删除吗？", GlobalConfig.ToolTipContent, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    foreach (DataGridViewRow dataRow in gv1.SelectedRows)
                    {
                        // Deleting through the bound row view removes it from the table; Mono's
                        // Rows.Remove on a bound grid drops only the grid row.
                        ((DataRowView)dataRow.DataBoundItem).Delete();
                    }
                    // Deleted rows are only marked in the DataTable; they reach the file when the
                    // bound table is saved.
                    RefreshTotalNumber(gv1);
                    MessageBox.Show(GlobalConfig.DeleteSuccessMessage, GlobalConfig.ToolTipContent);
                }
            }
            else if (type == 4)
            {
                AddSupplier agEntity = new AddSupplier();
                agEntity.StartPosition = FormStartPosition.CenterScreen;
                agEntity.btnconfirmName = "查　询";
                agEntity.OperationType = 4;
                agEntity.ErpEntity = this;
                agEntity.Init();
                agEntity.Show();
            }
        }


        /// <summary>
        /// Counts visible rows only, so after a query it shows the matches, not the table size. For
        /// example, 10 rows with 3 hidden gives "7 条；". If dgv or its DataSource is null, the label
        /// keeps its old text.
        /// </summary>
        public void RefreshTotalNumber(DataGridView dgv)
        {
            if (dgv != null && dgv.DataSource != null)
            {
                int n = 0;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (row.Visible)
                        n++;
                }
                this.lbl_TotalCount.Text = n + " 条；";
            }
        }

        /// <summary>
        /// Clone copies only the columns of data_dt, and one new row is added for each selected
        /// grid row. The result is also turned into the Supplier list gilCurr; with no selection
        /// both are empty.
        /// </summary>
        public DataTable GetCurrentRow()
        {
            DataTable dt = data_dt.Clone();
            DataRow dr = null;
            if (gv1.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow dgvr in gv1.SelectedRows)
                {
                    dr = dt.NewRow();
                    dr["分组"] = dgvr.Cells["dc_Group"].Value;
                    dr["公司名称"] = dgvr.Cells["dc_Company"].Value;
                    dr["联系人姓名"] = dgvr.Cells["dc_SupplierName"].Value;
                    dr["手机"] = dgvr.Cells["dc_Mobile"].Value;
                    dr["电话"] = dgvr.Cells["dc_Telephone"].Value;
                    dr["邮箱"] = dgvr.Cells["dc_Email"].Value;
                    dr["QQ"] = dgvr.Cells["dc_QQ_Number"].Value;
                    dr["公司地址"] = dgvr.Cells["dc_Address"].Value;
                    dr["第二联系人"] = dgvr.Cells["dc_SupplierName2"].Value;
                    dr["第三联系人"] = dgvr.Cells["dc_SupplierName3"].Value;
                    dr["备用联系人"] = dgvr.Cells["dc_SupplierName4"].Value;
                    dr["其他信息"] = dgvr.Cells["dc_OtherInfo"].Value;
                    dr["备注信息"] = dgvr.Cells["dc_RemarkInfo"].Value;
                    dt.Rows.Add(dr);
                }
            }

            // The conversion maps table columns to Supplier members inside DataTableHelper; the
            // table is still returned for callers that want the raw rows.
            gilCurr = DataTableHelper.GetDTTransFormToList<Supplier>(dt);
            return dt;
        }

        /// <summary>
        /// The button handlers call UpdateEntityData without a try/catch, unlike the menu and
        /// double-click handlers, so exceptions here are not turned into a message box.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            UpdateEntityData(1);
        }

        private void btn_modify_Click(object sender, EventArgs e)
        {
            UpdateEntityData(2);
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            UpdateEntityData(3);
        }

        private void btn_query_Click(object sender, EventArgs e)
        {
            UpdateEntityData(4);
        }

        /// <summary>
        /// Replaces the grid contents with the chosen Excel file and at once overwrites the stored
        /// supplier file with it, so the previous stored data is lost. GridViewDataBind is not
        /// called again; the column mappings set on the grid columns by Init stay in effect.
        /// </summary>
        private void btn_import_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath = ControlHelper.OpenFileDialog("(Excel表格)|*.xlsx|(Excel表格)|*.xls");
                // An empty path means the dialog was cancelled, and nothing changes.
                if (!string.IsNullOrEmpty(filePath))
                {
                    data_dt = NPOIHelper.Excel2DataTable(filePath);
                    gv1.AutoGenerateColumns = false;
                    data_dt.DefaultView.Sort = "公司名称" + " desc";
                    gv1.DataSource = data_dt;
                    Data_dt_RowsCount = data_dt != null ? data_dt.Rows.Count : 0;
                    RefreshTotalNumber(gv1);          // 行总数量
                    // The imported table is written before the reference data is read, because
                    // that data is taken from the stored file and not from the imported one.
                    NPOIHelper.TableToExcelForXLS(data_dt, GlobalConfig.SupplierInfoFileName);
                    string result;
                    string msg = string.Empty;
                    string referenceData = string.Empty;
                    // data_dt now points at the re-read table, while the grid stays bound to the
                    // imported table from above.
                    data_dt = NPOIHelper.Excel2DataTable(GlobalConfig.SupplierInfoFileName, out result, out msg, out referenceData);
                    // 更新配置文件信息
                    ConfigFileHelper info = ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath);
                    info["SupplierCompany"] = (!string.IsNullOrEmpty(referenceData) ? referenceData.TrimEnd(new char[] { '△' }) : string.Empty);

                    MessageBox.Show(GlobalConfig.ImportSuccessMessage, GlobalConfig.ToolTipContent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }

        }

        /// <summary>
        /// Exports the table bound to the grid. Hiding rows by query affects only grid rows, so
        /// filtered-out rows are exported too.
        /// </summary>
        private void btn_export_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath = ControlHelper.ShowSaveFileDialog("(Excel文件)|*.xls|(Excel文件)|*.xlsx");
                // Only a non-empty path other than a lone backslash counts as a chosen file.
                if (!string.IsNullOrEmpty(filePath) && filePath != "\\")
                {
                    NPOIHelper.ExportDTtoExcel((DataTable)this.gv1.DataSource, "", filePath);
                    MessageBox.Show(GlobalConfig.ExportSuccessMessage, GlobalConfig.ToolTipContent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        /// The success message is shown only if RealSaveExcel did not throw; like export, the save
        /// writes rows hidden by a query.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                RealSaveExcel();
                MessageBox.Show(GlobalConfig.SaveSuccessMessage, GlobalConfig.ToolTipContent);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }

        }

        /// <summary>
        /// Closing always writes the file, so edits are kept even without pressing save. If the
        /// file cannot be written, the error is shown and the form stays open with its edits.
        /// </summary>
        private void ERP_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Nothing is written on a successful close beyond RealSaveExcel itself.
            try
            {
                RealSaveExcel();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Reloading from the file drops unsaved adds, edits, deletes and any active filter.
        /// </summary>
        private void btn_RefreshForm_Click(object sender, EventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Runs the modify path, so the one-selected-row rule and its messages apply to
        /// double-clicks as well.
        /// </summary>
        private void gv1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                UpdateEntityData(2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void 添加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateEntityData(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void 修改ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateEntityData(2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateEntityData(3);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void 查询ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateEntityData(4);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        /// The import handler ignores its arguments, so passing null is enough; the export and save
        /// items below rely on the same.
        /// </summary>
        private void 导入ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btn_import_Click(null, null);
        }

        private void 导出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btn_export_Click(null, null);
        }

        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btn_save_Click(null, null);
        }

        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        /// <summary>
        /// KeyPreview is set to true, so these keys reach the form even while the grid has focus.
        /// Modifiers must be exactly Control, so Ctrl+Shift+S does not save. Escape closes the
        /// form, which saves through FormClosing, and Delete still asks for confirmation.
        /// </summary>
        private void SupplierInfoList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.S)
            {
                btn_save_Click(null, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                btn_delete_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
            {
                btn_RefreshForm_Click(null, null);
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, before the
        /// base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Column Name values must match the string keys used in Columns[...]
        /// and Cells[...] elsewhere. The grid is ReadOnly and does not let users add or delete
        /// rows, so changes come only through the dialogs and delete path. FormClosing and KeyDown
        /// are hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SupplierInfoList));
            ImageAttributes imageAttributes1 = new ImageAttributes();
            ImageAttributes imageAttributes2 = new ImageAttributes();
            ImageAttributes imageAttributes3 = new ImageAttributes();
            ImageAttributes imageAttributes4 = new ImageAttributes();
            ImageAttributes imageAttributes5 = new ImageAttributes();
            ImageAttributes imageAttributes6 = new ImageAttributes();
            ImageAttributes imageAttributes7 = new ImageAttributes();
            ImageAttributes imageAttributes8 = new ImageAttributes();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            ImageAttributes imageAttributes9 = new ImageAttributes();
            ImageAttributes imageAttributes10 = new ImageAttributes();
            this.panel1 = new Panel();
            this.btn_RefreshForm = new LayeredButton();
            this.btn_save = new LayeredButton();
            this.btn_export = new LayeredButton();
            this.btn_import = new LayeredButton();
            this.btn_query = new LayeredButton();
            this.btn_delete = new LayeredButton();
            this.btn_modify = new LayeredButton();
            this.btn_add = new LayeredButton();
            this.panel2 = new Panel();
            this.gv1 = new DataGridView();
            this.dc_Index = new DataGridViewTextBoxColumn();
            this.dc_Group = new DataGridViewTextBoxColumn();
            this.dc_Company = new DataGridViewTextBoxColumn();
            this.dc_SupplierName = new DataGridViewTextBoxColumn();
            this.dc_Mobile = new DataGridViewTextBoxColumn();
            this.dc_Telephone = new DataGridViewTextBoxColumn();
            this.dc_Email = new DataGridViewTextBoxColumn();
            this.dc_QQ_Number = new DataGridViewTextBoxColumn();
            this.dc_Address = new DataGridViewTextBoxColumn();
            this.dc_SupplierName2 = new DataGridViewTextBoxColumn();
            this.dc_SupplierName3 = new DataGridViewTextBoxColumn();
            this.dc_SupplierName4 = new DataGridViewTextBoxColumn();
            this.dc_OtherInfo = new DataGridViewTextBoxColumn();
            this.dc_RemarkInfo = new DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new ToolStripMenuItem();
            this.修改ToolStripMenuItem = new ToolStripMenuItem();
            this.删除ToolStripMenuItem = new ToolStripMenuItem();
            this.查询ToolStripMenuItem = new ToolStripMenuItem();
            this.导入ToolStripMenuItem = new ToolStripMenuItem();
            this.导出ToolStripMenuItem = new ToolStripMenuItem();
            this.保存ToolStripMenuItem = new ToolStripMenuItem();
            this.刷新ToolStripMenuItem = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.lbl_TotalCount = new LayeredLabel();
            this.layeredLabel1 = new LayeredLabel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.gv1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(236, 255, 236);
            this.panel1.Controls.Add(this.btn_RefreshForm);
            this.panel1.Controls.Add(this.btn_save);
            this.panel1.Controls.Add(this.btn_export);
            this.panel1.Controls.Add(this.btn_import);
            this.panel1.Controls.Add(this.btn_query);
            this.panel1.Controls.Add(this.btn_delete);
            this.panel1.Controls.Add(this.btn_modify);
            this.panel1.Controls.Add(this.btn_add);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 473);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1148, 55);
            this.panel1.TabIndex = 13;
            // 
            // btn_RefreshForm
            // 
            this.btn_RefreshForm.AdaptImage = true;
            this.btn_RefreshForm.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_RefreshForm.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_RefreshForm.Canvas = (Bitmap)resources.GetObject("btn_RefreshForm.Canvas");
            this.btn_RefreshForm.ControlState = ControlStates.Normal;
            this.btn_RefreshForm.Cursor = Cursors.Hand;
            this.btn_RefreshForm.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_RefreshForm.HaloColor = Color.White;
            this.btn_RefreshForm.HaloSize = 5;
            this.btn_RefreshForm.HoverImage = null;
            this.btn_RefreshForm.ImageAttribute = imageAttributes1;
            this.btn_RefreshForm.Location = new Point(691, 11);
            this.btn_RefreshForm.Name = "btn_RefreshForm";
            this.btn_RefreshForm.NormalImage = null;
            this.btn_RefreshForm.PressedImage = null;
            this.btn_RefreshForm.Size = new Size(75, 33);
            this.btn_RefreshForm.TabIndex = 60;
            this.btn_RefreshForm.Text = "重新加载";
            this.btn_RefreshForm.TextLocationOffset = new Point(0, 0);
            this.btn_RefreshForm.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_RefreshForm.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_RefreshForm.Click += new EventHandler(this.btn_RefreshForm_Click);
            // 
            // btn_save
            // 
            this.btn_save.AdaptImage = true;
            this.btn_save.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_save.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_save.Canvas = (Bitmap)resources.GetObject("btn_save.Canvas");
            this.btn_save.ControlState = ControlStates.Normal;
            this.btn_save.Cursor = Cursors.Hand;
            this.btn_save.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_save.HaloColor = Color.White;
            this.btn_save.HaloSize = 5;
            this.btn_save.HoverImage = null;
            this.btn_save.ImageAttribute = imageAttributes2;
            this.btn_save.Location = new Point(594, 11);
            this.btn_save.Name = "btn_save";
            this.btn_save.NormalImage = null;
            this.btn_save.PressedImage = null;
            this.btn_save.Size = new Size(75, 33);
            this.btn_save.TabIndex = 59;
            this.btn_save.Text = "保　存";
            this.btn_save.TextLocationOffset = new Point(0, 0);
            this.btn_save.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_save.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            // 
            // btn_export
            // 
            this.btn_export.AdaptImage = true;
            this.btn_export.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_export.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_export.Canvas = (Bitmap)resources.GetObject("btn_export.Canvas");
            this.btn_export.ControlState = ControlStates.Normal;
            this.btn_export.Cursor = Cursors.Hand;
            this.btn_export.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_export.HaloColor = Color.White;
            this.btn_export.HaloSize = 5;
            this.btn_export.HoverImage = null;
            this.btn_export.ImageAttribute = imageAttributes3;
            this.btn_export.Location = new Point(497, 11);
            this.btn_export.Name = "btn_export";
            this.btn_export.NormalImage = null;
            this.btn_export.PressedImage = null;
            this.btn_export.Size = new Size(75, 33);
            this.btn_export.TabIndex = 58;
            this.btn_export.Text = "导　出";
            this.btn_export.TextLocationOffset = new Point(0, 0);
            this.btn_export.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_export.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_export.Click += new EventHandler(this.btn_export_Click);
            // 
            // btn_import
            // 
            this.btn_import.AdaptImage = true;
            this.btn_import.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_import.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_import.Canvas = (Bitmap)resources.GetObject("btn_import.Canvas");
            this.btn_import.ControlState = ControlStates.Normal;
            this.btn_import.Cursor = Cursors.Hand;
            this.btn_import.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_import.HaloColor = Color.White;
            this.btn_import.HaloSize = 5;
            this.btn_import.HoverImage = null;
            this.btn_import.ImageAttribute = imageAttributes4;
            this.btn_import.Location = new Point(400, 11);
            this.btn_import.Name = "btn_import";
            this.btn_import.NormalImage = null;
            this.btn_import.PressedImage = null;
            this.btn_import.Size = new Size(75, 33);
            this.btn_import.TabIndex = 57;
            this.btn_import.Text = "导　入";
            this.btn_import.TextLocationOffset = new Point(0, 0);
            this.btn_import.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_import.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_import.Click += new EventHandler(this.btn_import_Click);
            // 
            // btn_query
            // 
            this.btn_query.AdaptImage = true;
            this.btn_query.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_query.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_query.Canvas = (Bitmap)resources.GetObject("btn_query.Canvas");
            this.btn_query.ControlState = ControlStates.Normal;
            this.btn_query.Cursor = Cursors.Hand;
            this.btn_query.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_query.HaloColor = Color.White;
            this.btn_query.HaloSize = 5;
            this.btn_query.HoverImage = null;
            this.btn_query.ImageAttribute = imageAttributes5;
            this.btn_query.Location = new Point(303, 11);
            this.btn_query.Name = "btn_query";
            this.btn_query.NormalImage = null;
            this.btn_query.PressedImage = null;
            this.btn_query.Size = new Size(75, 33);
            this.btn_query.TabIndex = 56;
            this.btn_query.Text = "查　询";
            this.btn_query.TextLocationOffset = new Point(0, 0);
            this.btn_query.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_query.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_query.Click += new EventHandler(this.btn_query_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.AdaptImage = true;
            this.btn_delete.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_delete.BaseColor = Color.FromArgb(238, 162, 164);
            this.btn_delete.Canvas = (Bitmap)resources.GetObject("btn_delete.Canvas");
            this.btn_delete.ControlState = ControlStates.Normal;
            this.btn_delete.Cursor = Cursors.Hand;
            this.btn_delete.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_delete.HaloColor = Color.White;
            this.btn_delete.HaloSize = 5;
            this.btn_delete.HoverImage = null;
            this.btn_delete.ImageAttribute = imageAttributes6;
            this.btn_delete.Location = new Point(206, 11);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.NormalImage = null;
            this.btn_delete.PressedImage = null;
            this.btn_delete.Size = new Size(75, 33);
            this.btn_delete.TabIndex = 55;
            this.btn_delete.Text = "删　除";
            this.btn_delete.TextLocationOffset = new Point(0, 0);
            this.btn_delete.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_delete.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_delete.Click += new EventHandler(this.btn_delete_Click);
            // 
            // btn_modify
            // 
            this.btn_modify.AdaptImage = true;
            this.btn_modify.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_modify.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_modify.Canvas = (Bitmap)resources.GetObject("btn_modify.Canvas");
            this.btn_modify.ControlState = ControlStates.Normal;
            this.btn_modify.Cursor = Cursors.Hand;
            this.btn_modify.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_modify.HaloColor = Color.White;
            this.btn_modify.HaloSize = 5;
            this.btn_modify.HoverImage = null;
            this.btn_modify.ImageAttribute = imageAttributes7;
            this.btn_modify.Location = new Point(109, 11);
            this.btn_modify.Name = "btn_modify";
            this.btn_modify.NormalImage = null;
            this.btn_modify.PressedImage = null;
            this.btn_modify.Size = new Size(75, 33);
            this.btn_modify.TabIndex = 54;
            this.btn_modify.Text = "修　改";
            this.btn_modify.TextLocationOffset = new Point(0, 0);
            this.btn_modify.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_modify.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_modify.Click += new EventHandler(this.btn_modify_Click);
            // 
            // btn_add
            // 
            this.btn_add.AdaptImage = true;
            this.btn_add.BackColor = Color.FromArgb(173, 244, 102);
            this.btn_add.BaseColor = Color.FromArgb(173, 244, 102);
            this.btn_add.Canvas = (Bitmap)resources.GetObject("btn_add.Canvas");
            this.btn_add.ControlState = ControlStates.Normal;
            this.btn_add.Cursor = Cursors.Hand;
            this.btn_add.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_add.HaloColor = Color.White;
            this.btn_add.HaloSize = 5;
            this.btn_add.HoverImage = null;
            this.btn_add.ImageAttribute = imageAttributes8;
            this.btn_add.Location = new Point(12, 11);
            this.btn_add.Name = "btn_add";
            this.btn_add.NormalImage = null;
            this.btn_add.PressedImage = null;
            this.btn_add.Size = new Size(75, 33);
            this.btn_add.TabIndex = 53;
            this.btn_add.Text = "添　加";
            this.btn_add.TextLocationOffset = new Point(0, 0);
            this.btn_add.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btn_add.TextShowMode = LayeredSkin.TextShowModes.Ordinary;
            this.btn_add.Click += new EventHandler(this.btn_add_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.Controls.Add(this.gv1);
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1148, 427);
            this.panel2.TabIndex = 14;
            // 
            // gv1
            // 
            this.gv1.AllowUserToAddRows = false;
            this.gv1.AllowUserToDeleteRows = false;
            this.gv1.BackgroundColor = Color.FromArgb(236, 255, 236);
            this.gv1.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            this.gv1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv1.Columns.AddRange(new DataGridViewColumn[] {
                this.dc_Index,
                this.dc_Group,
                this.dc_Company,
                this.dc_SupplierName,
                this.dc_Mobile,
                this.dc_Telephone,
                this.dc_Email,
                this.dc_QQ_Number,
                this.dc_Address,
                this.dc_SupplierName2,
                this.dc_SupplierName3,
                this.dc_SupplierName4,
                this.dc_OtherInfo,
                this.dc_RemarkInfo});
            this.gv1.Dock = DockStyle.Fill;
            this.gv1.Location = new Point(0, 0);
            this.gv1.Margin = new Padding(0);
            this.gv1.Name = "gv1";
            this.gv1.ReadOnly = true;
            this.gv1.RowHeadersWidth = 20;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle2.SelectionBackColor = Color.Orange;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            this.gv1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gv1.RowTemplate.Height = 30;
            this.gv1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gv1.Size = new Size(1148, 427);
            this.gv1.TabIndex = 0;
            this.gv1.CellDoubleClick += new DataGridViewCellEventHandler(this.gv1_CellDoubleClick);
            // 
            // dc_Index
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Index.DefaultCellStyle = dataGridViewCellStyle3;
            this.dc_Index.HeaderText = "序号";
            this.dc_Index.Name = "dc_Index";
            this.dc_Index.ReadOnly = true;
            this.dc_Index.Visible = false;
            this.dc_Index.Width = 54;
            // 
            // dc_Group
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Group.DefaultCellStyle = dataGridViewCellStyle4;
            this.dc_Group.HeaderText = "分组";
            this.dc_Group.Name = "dc_Group";
            this.dc_Group.ReadOnly = true;
            // 
            // dc_Company
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Company.DefaultCellStyle = dataGridViewCellStyle5;
            this.dc_Company.HeaderText = "公司名称";
            this.dc_Company.Name = "dc_Company";
            this.dc_Company.ReadOnly = true;
            this.dc_Company.Width = 250;
            // 
            // dc_SupplierName
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_SupplierName.DefaultCellStyle = dataGridViewCellStyle6;
            this.dc_SupplierName.HeaderText = "联系人姓名";
            this.dc_SupplierName.Name = "dc_SupplierName";
            this.dc_SupplierName.ReadOnly = true;
            // 
            // dc_Mobile
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Mobile.DefaultCellStyle = dataGridViewCellStyle7;
            this.dc_Mobile.HeaderText = "手机";
            this.dc_Mobile.Name = "dc_Mobile";
            this.dc_Mobile.ReadOnly = true;
            this.dc_Mobile.Width = 120;
            // 
            // dc_Telephone
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Telephone.DefaultCellStyle = dataGridViewCellStyle8;
            this.dc_Telephone.HeaderText = "电话";
            this.dc_Telephone.Name = "dc_Telephone";
            this.dc_Telephone.ReadOnly = true;
            this.dc_Telephone.Width = 120;
            // 
            // dc_Email
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_Email.DefaultCellStyle = dataGridViewCellStyle9;
            this.dc_Email.HeaderText = "邮箱";
            this.dc_Email.Name = "dc_Email";
            this.dc_Email.ReadOnly = true;
            this.dc_Email.Width = 180;
            // 
            // dc_QQ_Number
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_QQ_Number.DefaultCellStyle = dataGridViewCellStyle10;
            this.dc_QQ_Number.HeaderText = "QQ";
            this.dc_QQ_Number.Name = "dc_QQ_Number";
            this.dc_QQ_Number.ReadOnly = true;
            this.dc_QQ_Number.Width = 120;
            // 
            // dc_Address
            // 
            this.dc_Address.HeaderText = "公司地址";
            this.dc_Address.Name = "dc_Address";
            this.dc_Address.ReadOnly = true;
            this.dc_Address.Width = 300;
            // 
            // dc_SupplierName2
            // 
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_SupplierName2.DefaultCellStyle = dataGridViewCellStyle11;
            this.dc_SupplierName2.HeaderText = "第二联系人";
            this.dc_SupplierName2.Name = "dc_SupplierName2";
            this.dc_SupplierName2.ReadOnly = true;
            // 
            // dc_SupplierName3
            // 
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_SupplierName3.DefaultCellStyle = dataGridViewCellStyle12;
            this.dc_SupplierName3.HeaderText = "第三联系人";
            this.dc_SupplierName3.Name = "dc_SupplierName3";
            this.dc_SupplierName3.ReadOnly = true;
            // 
            // dc_SupplierName4
            // 
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dc_SupplierName4.DefaultCellStyle = dataGridViewCellStyle13;
            this.dc_SupplierName4.HeaderText = "备用联系人";
            this.dc_SupplierName4.Name = "dc_SupplierName4";
            this.dc_SupplierName4.ReadOnly = true;
            // 
            // dc_OtherInfo
            // 
            this.dc_OtherInfo.HeaderText = "其他信息";
            this.dc_OtherInfo.Name = "dc_OtherInfo";
            this.dc_OtherInfo.ReadOnly = true;
            this.dc_OtherInfo.Width = 400;
            // 
            // dc_RemarkInfo
            // 
            this.dc_RemarkInfo.HeaderText = "备注信息";
            this.dc_RemarkInfo.Name = "dc_RemarkInfo";
            this.dc_RemarkInfo.ReadOnly = true;
            this.dc_RemarkInfo.Width = 400;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.添加ToolStripMenuItem,
                this.修改ToolStripMenuItem,
                this.删除ToolStripMenuItem,
                this.查询ToolStripMenuItem,
                this.导入ToolStripMenuItem,
                this.导出ToolStripMenuItem,
                this.保存ToolStripMenuItem,
                this.刷新ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(113, 180);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new Size(112, 22);
            this.添加ToolStripMenuItem.Text = "添　加";
            this.添加ToolStripMenuItem.Click += new EventHandler(this.添加ToolStripMenuItem_Click);
            // 
            // 修改ToolStripMenuItem
            // 
            this.修改ToolStripMenuItem.Name = "修改ToolStripMenuItem";
            this.修改ToolStripMenuItem.Size = new Size(112, 22);
            this.修改ToolStripMenuItem.Text = "修　改";
            this.修改ToolStripMenuItem.Click += new EventHandler(this.修改ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new Size(112, 22);
            this.删除ToolStripMenuItem.Text = "删　除";
            this.删除ToolStripMenuItem.Click += new EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 查询ToolStripMenuItem
            // 
            this.查询ToolStripMenuItem.Name = "查询ToolStripMenuItem";
            this.查询ToolStripMenuItem.Size = new Size(112, 22);
            this.查询ToolStripMenuItem.Text = "查　询";
            this.查询ToolStripMenuItem.Click += new EventHandler(this.查询ToolStripMenuItem_Click);
            // 
            // 导入ToolStripMenuItem
            // 
            this.导入ToolStripMenuItem.Name = "导入ToolStripMenuItem";
            this.导入ToolStripMenuItem.Size = new Size(112, 22);
            this.导入ToolStripMenuItem.Text = "导　入";
            this.导入ToolStripMenuItem.Click += new EventHandler(this.导入ToolStripMenuItem_Click);
            // 
            // 导出ToolStripMenuItem
            // 
            this.导出ToolStripMenuItem.Name = "导出ToolStripMenuItem";
            this.导出ToolStripMenuItem.Size = new Size(112, 22);
            this.导出ToolStripMenuItem.Text = "导　出";
            this.导出ToolStripMenuItem.Click += new EventHandler(this.导出ToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new Size(112, 22);
            this.保存ToolStripMenuItem.Text = "保　存";
            this.保存ToolStripMenuItem.Click += new EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 刷新ToolStripMenuItem
            // 
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new Size(112, 22);
            this.刷新ToolStripMenuItem.Text = "刷　新";
            this.刷新ToolStripMenuItem.Click += new EventHandler(this.刷新ToolStripMenuItem_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lbl_TotalCount);
            this.panel3.Controls.Add(this.layeredLabel1);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 429);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1148, 44);
            this.panel3.TabIndex = 16;
            // 
            // lbl_TotalCount
            // 
            this.lbl_TotalCount.BackColor = Color.FromArgb(236, 255, 236);
            this.lbl_TotalCount.Canvas = (Bitmap)resources.GetObject("lbl_TotalCount.Canvas");
            this.lbl_TotalCount.ForeColor = Color.Orange;
            this.lbl_TotalCount.HaloSize = 5;
            this.lbl_TotalCount.ImageAttribute = imageAttributes9;
            this.lbl_TotalCount.Location = new Point(128, 4);
            this.lbl_TotalCount.Name = "lbl_TotalCount";
            this.lbl_TotalCount.Size = new Size(75, 38);
            this.lbl_TotalCount.TabIndex = 9;
            this.lbl_TotalCount.Text = "条";
            this.lbl_TotalCount.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_TotalCount.TextShowMode = LayeredSkin.TextShowModes.Halo;
            // 
            // layeredLabel1
            // 
            this.layeredLabel1.BackColor = Color.FromArgb(236, 255, 236);
            this.layeredLabel1.Canvas = (Bitmap)resources.GetObject("layeredLabel1.Canvas");
            this.layeredLabel1.ForeColor = Color.Orange;
            this.layeredLabel1.HaloSize = 5;
            this.layeredLabel1.ImageAttribute = imageAttributes10;
            this.layeredLabel1.Location = new Point(12, 4);
            this.layeredLabel1.Name = "layeredLabel1";
            this.layeredLabel1.Size = new Size(111, 38);
            this.layeredLabel1.TabIndex = 8;
            this.layeredLabel1.Text = "供应商总数：";
            this.layeredLabel1.TextAlign = ContentAlignment.MiddleCenter;
            this.layeredLabel1.TextShowMode = LayeredSkin.TextShowModes.Halo;
            // 
            // SupplierInfoList
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(236, 255, 236);
            this.ClientSize = new Size(1148, 528);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MinimumSize = new Size(1164, 567);
            this.Name = "SupplierInfoList";
            this.Text = "供应商列表";
            this.FormClosing += new FormClosingEventHandler(this.ERP_FormClosing);
            this.KeyDown += new KeyEventHandler(this.SupplierInfoList_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.gv1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
