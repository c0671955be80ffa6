/*
 * Picks the first window. An argument exactly equal to UserList (case-sensitive) opens the user
 * list, after its Init call. Anything else opens the supplier list. Application.Run blocks until
 * that form closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ERP.ErpFiles;

namespace ERP
{
    /// <summary>
    /// 程序入口
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：无参数打开供应商列表，参数 UserList 打开用户列表
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Contains("UserList"))
            {
                UserList userList = new UserList();
                userList.Init();
                Application.Run(userList);
            }
            else
            {
                Application.Run(new SupplierInfoList());
            }
        }
    }
}
