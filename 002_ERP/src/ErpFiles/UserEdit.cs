using System;
using System.Windows.Forms;

namespace ERP.ErpFiles
{
    /// <summary>
    /// 修改用户窗体
    /// </summary>
    public class UserEdit : UserAdd
    {
        #region Constructors

        public UserEdit()
        {
            Name = "UserEdit";
            Text = "修改用户";
        }

        #endregion

        #region Methods

        /// <summary>
        ///     用 Csi 填充用户名和密码.
        /// </summary>
        public void Init()
        {
            txt_UserName.Text = Csi.Name;
            txt_PassWord.Text = Csi.PassWord;
        }

        /// <summary>
        ///     确定：把用户名和密码写回 Csi.
        /// </summary>
        protected override void btn_confirm_Click(object sender, EventArgs e)
        {
            Csi.Name = txt_UserName.Text;
            Csi.PassWord = txt_PassWord.Text;
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
