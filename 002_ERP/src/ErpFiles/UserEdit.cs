/*
 * Turns the add-user form into an editor. Init loads the name from Csi into the form, and the
 * password box stays empty. On confirm, the name goes back into that same Csi object, and PassWord
 * gets a new hash only if a password was typed. The dialog then closes with OK.
 */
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
        ///     用 Csi 填充用户名；保存的是密码散列，密码框留空.
        /// </summary>
        public void Init()
        {
            txt_UserName.Text = Csi.Name;
        }

        /// <summary>
        ///     确定：把用户名写回 Csi；密码框不为空时写回新密码的散列.
        /// </summary>
        protected override void btn_confirm_Click(object sender, EventArgs e)
        {
            Csi.Name = txt_UserName.Text;
            if (!string.IsNullOrEmpty(txt_PassWord.Text))
            {
                Csi.PassWord = HashPassword(txt_PassWord.Text);
            }
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
