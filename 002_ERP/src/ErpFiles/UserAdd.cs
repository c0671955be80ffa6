using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ERP.ErpFiles
{
    /// <summary>
    /// 新增用户窗体
    /// </summary>
    public class UserAdd : Form
    {
        #region Fields

        /// <summary>
        ///     用户信息.
        /// </summary>
        public ComboboxSelectItem Csi = null;
        protected TextBox txt_UserName;
        protected TextBox txt_PassWord;
        private Button btn_confirm;
        private Button btn_cancel;

        #endregion

        #region Constructors

        public UserAdd()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     确定：以输入的用户名和密码新建用户信息.
        /// </summary>
        protected virtual void btn_confirm_Click(object sender, EventArgs e)
        {
            Csi = new ComboboxSelectItem { Name = txt_UserName.Text, PassWord = HashPassword(txt_PassWord.Text) };
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        ///     密码只以加盐散列保存（PBKDF2-SHA256）：Base64(盐):Base64(散列).
        /// </summary>
        protected static string HashPassword(string password)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, 16, 10000, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(pbkdf2.Salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            txt_UserName = new TextBox { Name = "txt_UserName", Location = new Point(90, 20), Size = new Size(180, 23), TabIndex = 0 };
            txt_PassWord = new TextBox { Name = "txt_PassWord", PasswordChar = '*', Location = new Point(90, 56), Size = new Size(180, 23), TabIndex = 1 };
            btn_confirm = new Button { Name = "btn_confirm", Text = "确　定", Location = new Point(60, 96), Size = new Size(75, 28), TabIndex = 2 };
            btn_cancel = new Button { Name = "btn_cancel", Text = "取　消", Location = new Point(170, 96), Size = new Size(75, 28), TabIndex = 3 };
            btn_confirm.Click += new EventHandler(btn_confirm_Click);
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            Controls.Add(new Label { Text = "用户名", Location = new Point(20, 23), Size = new Size(64, 20) });
            Controls.Add(new Label { Text = "密　码", Location = new Point(20, 59), Size = new Size(64, 20) });
            Controls.Add(txt_UserName);
            Controls.Add(txt_PassWord);
            Controls.Add(btn_confirm);
            Controls.Add(btn_cancel);
            AcceptButton = btn_confirm;
            CancelButton = btn_cancel;
            BackColor = Color.FromArgb(236, 255, 236);
            ClientSize = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "UserAdd";
            Text = "新增用户";
        }

        #endregion
    }
}
