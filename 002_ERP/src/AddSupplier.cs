using System;
using System.Drawing;
using System.Windows.Forms;

namespace ERP
{
    /// <summary>
    /// 供应商信息窗体：添加、修改与查询共用，由 SupplierInfoList.UpdateEntityData 以非模态方式打开
    /// </summary>
    public class AddSupplier : Form
    {
        #region 属性
        /// <summary>
        /// 操作类型：添加1；修改2；查询4
        /// </summary>
        public int OperationType { get; set; }
        /// <summary>
        /// 打开时数据表的行数
        /// </summary>
        public int TableRowsCount { get; set; }
        /// <summary>
        /// 供应商列表窗体
        /// </summary>
        public SupplierInfoList ErpEntity { get; set; }
        /// <summary>
        /// 修改的供应商（取其中文名属性）
        /// </summary>
        public Supplier GoodInfoEntity { get; set; }
        /// <summary>
        /// 修改的表格行
        /// </summary>
        public DataGridViewRow DgvrCurr { get; set; }
        /// <summary>
        /// 确认按钮的文字
        /// </summary>
        public string btnconfirmName { get; set; }
        /// <summary>
        /// 查询方式：模糊1（默认）；精确2
        /// </summary>
        public int QueryMode
        {
            get { return rb_Exact.Checked ? 2 : 1; }
            set { rb_Exact.Checked = value == 2; rb_Fuzzy.Checked = value != 2; }
        }
        #endregion

        #region 控件
        private TextBox txt_Group;
        private TextBox txt_Company;
        private TextBox txt_SupplierName;
        private TextBox txt_Mobile;
        private TextBox txt_Telephone;
        private TextBox txt_Email;
        private TextBox txt_QQ_Number;
        private TextBox txt_Address;
        private TextBox txt_SupplierName2;
        private TextBox txt_SupplierName3;
        private TextBox txt_SupplierName4;
        private TextBox txt_OtherInfo;
        private TextBox txt_RemarkInfo;
        private Panel panel_QueryMode;
        private RadioButton rb_Fuzzy;
        private RadioButton rb_Exact;
        private Button btn_confirm;
        private Button btn_cancel;
        #endregion

        public AddSupplier()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按操作类型设置界面；修改时用 GoodInfoEntity 填充各输入框
        /// </summary>
        public void Init()
        {
            // 添加1；修改2；查询4
            Text = OperationType == 2 ? "修改供应商" : OperationType == 4 ? "查询供应商" : "添加供应商";
            btn_confirm.Text = !string.IsNullOrEmpty(btnconfirmName) ? btnconfirmName : "确　定";
            panel_QueryMode.Visible = OperationType == 4;
            if (OperationType == 2 && GoodInfoEntity != null)
            {
                txt_Group.Text = GoodInfoEntity.分组;
                txt_Company.Text = GoodInfoEntity.公司名称;
                txt_SupplierName.Text = GoodInfoEntity.联系人姓名;
                txt_Mobile.Text = GoodInfoEntity.手机;
                txt_Telephone.Text = GoodInfoEntity.电话;
                txt_Email.Text = GoodInfoEntity.邮箱;
                txt_QQ_Number.Text = GoodInfoEntity.QQ;
                txt_Address.Text = GoodInfoEntity.公司地址;
                txt_SupplierName2.Text = GoodInfoEntity.第二联系人;
                txt_SupplierName3.Text = GoodInfoEntity.第三联系人;
                txt_SupplierName4.Text = GoodInfoEntity.备用联系人;
                txt_OtherInfo.Text = GoodInfoEntity.其他信息;
                txt_RemarkInfo.Text = GoodInfoEntity.备注信息;
            }
        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            try
            {
                Supplier supplier = new Supplier
                {
                    Group = txt_Group.Text,
                    Company = txt_Company.Text,
                    SupplierName = txt_SupplierName.Text,
                    Mobile = txt_Mobile.Text,
                    Telephone = txt_Telephone.Text,
                    Email = txt_Email.Text,
                    QQ_Number = txt_QQ_Number.Text,
                    Address = txt_Address.Text,
                    SupplierName2 = txt_SupplierName2.Text,
                    SupplierName3 = txt_SupplierName3.Text,
                    SupplierName4 = txt_SupplierName4.Text,
                    OtherInfo = txt_OtherInfo.Text,
                    RemarkInfo = txt_RemarkInfo.Text
                };
                ErpEntity.BindingGridData(ErpEntity, this, OperationType, supplier, ErpEntity.CurrentSelectedRowIndex, TableRowsCount, DgvrCurr);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GlobalConfig.SystemErrorMessage + ex, GlobalConfig.ToolTipContent);
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 创建一对标签与输入框，两列排列
        /// </summary>
        private TextBox AddField(string caption, string name, int index)
        {
            int left = index % 2 == 0 ? 12 : 312;
            int top = 12 + index / 2 * 32;
            Controls.Add(new Label { Text = caption, Location = new Point(left, top + 3), Size = new Size(80, 20), TextAlign = ContentAlignment.MiddleRight });
            TextBox textBox = new TextBox { Name = name, Location = new Point(left + 86, top), Size = new Size(190, 23), TabIndex = index };
            Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            txt_Group = AddField("分组", "txt_Group", 0);
            txt_Company = AddField("公司名称", "txt_Company", 1);
            txt_SupplierName = AddField("联系人姓名", "txt_SupplierName", 2);
            txt_Mobile = AddField("手机", "txt_Mobile", 3);
            txt_Telephone = AddField("电话", "txt_Telephone", 4);
            txt_Email = AddField("邮箱", "txt_Email", 5);
            txt_QQ_Number = AddField("QQ", "txt_QQ_Number", 6);
            txt_Address = AddField("公司地址", "txt_Address", 7);
            txt_SupplierName2 = AddField("第二联系人", "txt_SupplierName2", 8);
            txt_SupplierName3 = AddField("第三联系人", "txt_SupplierName3", 9);
            txt_SupplierName4 = AddField("备用联系人", "txt_SupplierName4", 10);
            txt_OtherInfo = AddField("其他信息", "txt_OtherInfo", 11);
            txt_RemarkInfo = AddField("备注信息", "txt_RemarkInfo", 12);
            // 查询方式
            rb_Fuzzy = new RadioButton { Name = "rb_Fuzzy", Text = "模糊", Checked = true, Location = new Point(0, 0), Size = new Size(60, 24) };
            rb_Exact = new RadioButton { Name = "rb_Exact", Text = "精确", Location = new Point(70, 0), Size = new Size(60, 24) };
            panel_QueryMode = new Panel { Name = "panel_QueryMode", Location = new Point(98, 236), Size = new Size(140, 24), Visible = false };
            panel_QueryMode.Controls.Add(rb_Fuzzy);
            panel_QueryMode.Controls.Add(rb_Exact);
            btn_confirm = new Button { Name = "btn_confirm", Location = new Point(312, 232), Size = new Size(80, 30), TabIndex = 13 };
            btn_confirm.Click += new EventHandler(btn_confirm_Click);
            btn_cancel = new Button { Name = "btn_cancel", Text = "取　消", Location = new Point(488, 232), Size = new Size(80, 30), TabIndex = 14 };
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            Controls.Add(panel_QueryMode);
            Controls.Add(btn_confirm);
            Controls.Add(btn_cancel);
            AcceptButton = btn_confirm;
            CancelButton = btn_cancel;
            BackColor = Color.FromArgb(236, 255, 236);
            ClientSize = new Size(600, 276);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "AddSupplier";
            Text = "供应商信息";
            ResumeLayout(false);
        }
    }
}
