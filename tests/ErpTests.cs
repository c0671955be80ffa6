/*
 * Drives the ERP forms as a user would. Each fact prepares a folder with ErpFolder, runs its body
 * through Gui.Run, opens SupplierInfoList or UserList, and triggers buttons, menu items and key
 * handlers by member name. The gui object given to each body collects shown messages in order and
 * supplies dialog answers, chosen file paths and actions for edit dialogs. Results are checked
 * three ways: the visible grid rows and count label, the saved supplier file through
 * folder.Saved(), and the config file through Setting. Fields and handlers are looked up by
 * string, so names such as gv1 and lbl_TotalCount must match the forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using AssistantClass;
using ERP;
using ERP.ErpFiles;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ERP 程序的界面任务 E1–E10：按 Program 的方式打开窗体，点按钮、菜单与按键。
    /// </summary>
    public class ErpTests
    {
        /// <summary>
        /// In file order the rows are Acme, Beta, Core, so sorting by company descending reverses
        /// them.
        /// </summary>
        private static readonly string[][] ThreeSuppliers =
        {
            new[] { "A组", "Acme Ltd", "张三", "13800000001" },
            new[] { "B组", "Beta Co", "李四", "13800000002" },
            new[] { "A组", "Core Ltd", "王五", "13800000003" }
        };

        /// <summary>
        /// Show rather than ShowDialog keeps control in the test, and the grid is already filled
        /// when Show returns.
        /// </summary>
        private static SupplierInfoList OpenList()
        {
            SupplierInfoList list = new SupplierInfoList();
            list.Show();
            return list;
        }

        private static DataGridView Grid(Form form)
        {
            // Both forms keep their grid in a private field named gv1.
            return (DataGridView)Gui.Field(form, "gv1");
        }

        private static string Count(SupplierInfoList list)
        {
            return ((Label)Gui.Field(list, "lbl_TotalCount")).Text;
        }

        private static List<string> Companies(SupplierInfoList list)
        {
            // Only visible rows are counted, because queries hide rows instead of removing them.
            return Grid(list).Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells["dc_Company"].Value.ToString()).ToList();
        }

        private static void Select(DataGridView grid, params int[] rows)
        {
            // Selection is cleared first, so only the given rows end up selected.
            grid.ClearSelection();
            foreach (int row in rows)
            {
                grid.Rows[row].Selected = true;
            }
        }

        private static void Press(Form form, Keys keys)
        {
            // Calls the form's KeyDown handler directly and picks its name by form type, so the
            // form must be a UserList or a SupplierInfoList.
            Gui.Call(form, form is UserList ? "UserList_KeyDown" : "SupplierInfoList_KeyDown", form, new KeyEventArgs(keys));
        }

        private static TextBox Box(Form form, string name)
        {
            return (TextBox)Gui.Field(form, name);
        }

        private static string Setting(string key)
        {
            // The config file is reloaded on every call, so the value on disk is what gets
            // compared.
            return ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath)[key];
        }

        /// <summary>保存的用户是 用户名▲Base64(盐):Base64(PBKDF2-SHA256 散列)▲记住密码，且散列出自该密码</summary>
        private static bool Hashes(string user, string name, string password, string isMindPassWord)
        {
            string[] parts = user.Split('▲');
            string[] saltAndHash = parts[1].Split(':');
            // The stored hash must use these parameters: the stored salt, 10000 iterations,
            // SHA-256 and a 32-byte output.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, Convert.FromBase64String(saltAndHash[0]), 10000, HashAlgorithmName.SHA256))
            {
                // Name, remember flag and recomputed hash must all match.
                return parts[0] == name && parts[2] == isMindPassWord && saltAndHash[1] == Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        [Fact]
        public void E1_LoadsTheFileSortedByCompanyDescendingAndReloadsDroppingEdits()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    // Sorted by company descending, Core, Beta, Acme, and the label reads "3 条；".
                    Assert.Equal(new[] { "Core Ltd", "Beta Co", "Acme Ltd" }, Companies(list));
                    Assert.Equal("3 条；", Count(list));
                    // Loading also writes the company names to the config file in file order,
                    // joined by △ with no trailing △.
                    Assert.Equal("Acme Ltd△Beta Co△Core Ltd", Setting("SupplierCompany"));

                    // Each removal is an unsaved edit. The refresh button, F5 and the menu item
                    // each reload from the file and bring back all 3 rows.
                    Grid(list).Rows.RemoveAt(0);
                    Gui.Click(list, "btn_RefreshForm");
                    Assert.Equal("3 条；", Count(list));

                    Grid(list).Rows.RemoveAt(0);
                    Press(list, Keys.F5);
                    Assert.Equal(3, Companies(list).Count);

                    Grid(list).Rows.RemoveAt(0);
                    Gui.Click(list, "刷新ToolStripMenuItem");
                    Assert.Equal(3, Companies(list).Count);
                    Assert.Empty(gui.Messages);
                });
            }
        }

        [Fact]
        public void E1_AMissingSupplierFileIsReportedAsASystemError()
        {
            using (ErpFolder folder = new ErpFolder())
            {
                // Without the supplier file, opening the list shows exactly one message, and it
                // begins with the system error text.
                File.Delete(Path.Combine(folder.Folder, "suda.cdlx"));
                Gui.Run(gui =>
                {
                    OpenList();
                    Assert.StartsWith(GlobalConfig.SystemErrorMessage, gui.Messages.Single());
                });
            }
        }

        [Fact]
        public void E2_AddDialogAddsARow()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    Gui.Click(list, "btn_add");
                    // Clicking btn_add opens AddSupplier, and Gui.Open returns that open dialog.
                    AddSupplier dialog = Gui.Open<AddSupplier>();
                    Box(dialog, "txt_Company").Text = "Delta Inc";
                    Box(dialog, "txt_Mobile").Text = "13900000000";
                    Gui.Click(dialog, "btn_confirm");

                    // Exactly one message appears, the count goes from 3 to 4, and the dialog is
                    // disposed after confirming.
                    Assert.Equal(new[] { "添加成功" }, gui.Messages);
                    Assert.Equal("4 条；", Count(list));
                    DataGridViewRow added = Grid(list).Rows.Cast<DataGridViewRow>().Single(r => r.Cells["dc_Company"].Value.ToString() == "Delta Inc");
                    Assert.Equal("13900000000", added.Cells["dc_Mobile"].Value);
                    Assert.True(dialog.IsDisposed);
                });
            }
        }

        [Fact]
        public void E3_ModifyFillsTheDialogFromTheSelectedRowAndWritesItBack()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    DataGridView grid = Grid(list);
                    // Row 1 in display order is Beta Co, so the dialog is filled from it.
                    Select(grid, 1);
                    Gui.Click(list, "btn_modify");
                    AddSupplier dialog = Gui.Open<AddSupplier>();
                    Assert.Equal("Beta Co", Box(dialog, "txt_Company").Text);
                    Assert.Equal("李四", Box(dialog, "txt_SupplierName").Text);
                    Assert.Equal("B组", Box(dialog, "txt_Group").Text);
                    Box(dialog, "txt_Company").Text = "Beta Group";
                    Gui.Click(dialog, "btn_confirm");

                    Assert.Equal(new[] { "修改成功" }, gui.Messages);
                    // The edited row stays at index 1, fields left alone such as the supplier name
                    // keep their values, and the count does not change.
                    Assert.Equal("Beta Group", grid.Rows[1].Cells["dc_Company"].Value);
                    Assert.Equal("李四", grid.Rows[1].Cells["dc_SupplierName"].Value);
                    Assert.Equal("3 条；", Count(list));
                });
            }
        }

        [Fact]
        public void E3_ModifyNeedsExactlyOneSelectedRowAndDoubleClickOpensIt()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    DataGridView grid = Grid(list);
                    grid.ClearSelection();
                    // With nothing selected, the menu item reports 请选择一条记录. With two rows
                    // selected, the button reports 请选择单条记录修改. Neither opens the dialog.
                    Gui.Click(list, "修改ToolStripMenuItem");
                    Select(grid, 0, 2);
                    Gui.Click(list, "btn_modify");
                    Assert.Equal(new[] { "请选择一条记录", "请选择单条记录修改" }, gui.Messages);
                    Assert.Empty(Application.OpenForms.OfType<AddSupplier>());

                    Select(grid, 2);
                    // A double-click on a cell of row 2, Acme Ltd in descending order, opens the
                    // dialog for that row.
                    Gui.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 2));
                    Assert.Equal("Acme Ltd", Box(Gui.Open<AddSupplier>(), "txt_Company").Text);
                });
            }
        }

        [Fact]
        public void E4_DeleteAsksThenRemovesTheSelectedRows()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    DataGridView grid = Grid(list);
                    grid.ClearSelection();
                    // With no selection, delete only shows the prompt.
                    Gui.Click(list, "btn_delete");
                    Assert.Equal(new[] { "请选择一条记录" }, gui.Messages);

                    Select(grid, 0);
                    // gui.Answer answers the confirmation, and Cancel keeps all 3 rows.
                    gui.Answer = DialogResult.Cancel;
                    Press(list, Keys.Delete);
                    Assert.Equal("3 条；", Count(list));

                    gui.Answer = DialogResult.OK;
                    Select(grid, 0, 1);
                    Gui.Click(list, "删除ToolStripMenuItem");
                    // There is one confirmation per delete request, not per row: one for the
                    // cancelled key press and one for the menu click, then a single 删除成功. Removing
                    // rows 0 and 1 (Core, Beta) leaves Acme.
                    Assert.Equal(new[] { "请选择一条记录", "确定删除吗？", "确定删除吗？", "删除成功" }, gui.Messages);
                    Assert.Equal(new[] { "Acme Ltd" }, Companies(list));
                    Assert.Equal("1 条；", Count(list));
                });
            }
        }

        [Fact]
        public void E5_QueryHidesRowsThatDoNotMatchFuzzyOrExactly()
        {
            using (new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    // Each query opens the dialog in query mode, with mode 1 expected as the
                    // default. The lambda then sets the mode, fills company and group, and puts
                    // only spaces in the email box, which the results show is ignored.
                    Func<string, string, int, List<string>> query = (company, group, mode) =>
                    {
                        Gui.Click(list, "btn_query");
                        AddSupplier dialog = Gui.Open<AddSupplier>();
                        Assert.Equal("查　询", ((Button)Gui.Field(dialog, "btn_confirm")).Text);
                        Assert.Equal(1, dialog.QueryMode);
                        dialog.QueryMode = mode;
                        Box(dialog, "txt_Company").Text = company;
                        Box(dialog, "txt_Group").Text = group;
                        Box(dialog, "txt_Email").Text = "   ";
                        Gui.Click(dialog, "btn_confirm");
                        return Companies(list);
                    };

                    // Mode 1 matches by containment: Ltd keeps Core Ltd and Acme Ltd in display
                    // order, and the label follows the visible rows.
                    Assert.Equal(new[] { "Core Ltd", "Acme Ltd" }, query("Ltd", "", 1));
                    Assert.Equal("2 条；", Count(list));
                    // Input is trimmed and every filled field must match, so " Acme " in A组 keeps
                    // only Acme Ltd.
                    Assert.Equal(new[] { "Acme Ltd" }, query(" Acme ", "A组", 1));
                    // Mode 2 needs the whole value, so Ltd matches nothing and the label shows 0.
                    Assert.Empty(query("Ltd", "", 2));
                    Assert.Equal("0 条；", Count(list));
                    // Beta Co is found even though the previous query showed nothing, so each
                    // query starts from all rows.
                    Assert.Equal(new[] { "Beta Co" }, query("Beta Co", "", 2));
                    // Beta is in B组, so also asking for A组 excludes it.
                    Assert.Empty(query("Beta", "A组", 1));
                    Assert.Equal(3, query("", "", 2).Count);
                    Assert.Equal("3 条；", Count(list));
                    Assert.Empty(gui.Messages);
                });
            }
        }

        [Fact]
        public void E6_ImportReplacesTheListAndWritesTheSupplierFile()
        {
            using (ErpFolder folder = new ErpFolder(ThreeSuppliers))
            {
                // Clone copies only the columns of the saved table, so the workbook holds just the
                // two new suppliers.
                DataTable source = folder.Saved().Clone();
                source.Rows.Add("C组", "Gamma GmbH", "赵六");
                source.Rows.Add("C组", "Omega AG", "钱七");
                string workbook = Path.Combine(folder.Folder, "import.xlsx");
                NPOIHelper.ExportDTtoExcel(source, "", workbook);

                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    // FilePath is the path the file dialog gives back.
                    gui.FilePath = workbook;
                    Gui.Click(list, "btn_import");
                    Assert.Equal(new[] { "导入成功" }, gui.Messages);
                    // Import replaces the list instead of appending to it: 2 rows, shown in
                    // descending order.
                    Assert.Equal(new[] { "Omega AG", "Gamma GmbH" }, Companies(list));
                    Assert.Equal("2 条；", Count(list));
                });
                // The supplier file holds the imported rows in workbook order, and the config
                // lists their companies.
                Assert.Equal(new[] { "Gamma GmbH", "Omega AG" }, folder.Saved().Rows.Cast<DataRow>().Select(r => r["公司名称"]));
                Assert.Equal("Gamma GmbH△Omega AG", Setting("SupplierCompany"));
            }
        }

        [Fact]
        public void E7_ExportWritesTheWholeTableToTheChosenWorkbook()
        {
            using (ErpFolder folder = new ErpFolder(ThreeSuppliers))
            {
                string workbook = Path.Combine(folder.Folder, "export.xls");
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    gui.FilePath = workbook;
                    // The menu item and the button export the same way.
                    Gui.Click(list, "导出ToolStripMenuItem");
                    Assert.Equal(new[] { "导出成功" }, gui.Messages);

                    gui.FilePath = null;
                    // With FilePath null the button adds no message, so Messages still holds one
                    // entry.
                    Gui.Click(list, "btn_export");
                    Assert.Single(gui.Messages);
                });
                DataTable exported = NPOIHelper.Excel2DataTable(workbook);
                Assert.Equal(ErpFolder.Columns, exported.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // The workbook keeps file order, ascending, not the grid's descending display.
                Assert.Equal(new[] { "Acme Ltd", "Beta Co", "Core Ltd" }, exported.Rows.Cast<DataRow>().Select(r => r["公司名称"]));
            }
        }

        [Fact]
        public void E8_SaveAndClosingWriteTheSupplierFileAndCompanies()
        {
            using (ErpFolder folder = new ErpFolder(ThreeSuppliers))
            {
                Gui.Run(gui =>
                {
                    SupplierInfoList list = OpenList();
                    Select(Grid(list), 0);
                    gui.Answer = DialogResult.OK;
                    // Deleting row 0 (Core Ltd) with OK and then pressing Ctrl+S writes the 2
                    // remaining rows and their companies.
                    Press(list, Keys.Delete);
                    Press(list, Keys.Control | Keys.S);
                    Assert.Equal("保存成功", gui.Messages.Last());
                    Assert.Equal(2, folder.Saved().Rows.Count);
                    Assert.Equal("Acme Ltd△Beta Co", Setting("SupplierCompany"));

                    // Echo is added but not saved.
                    Gui.Click(list, "btn_add");
                    Box(Gui.Open<AddSupplier>(), "txt_Company").Text = "Echo";
                    Gui.Click(Gui.Open<AddSupplier>(), "btn_confirm");

                    // 供应商文件写不进去：关闭时报错，窗体与未保存的行都留着
                    string file = Path.Combine(folder.Folder, "suda.cdlx");
                    // A directory with the supplier file's name makes the write fail.
                    File.Delete(file);
                    Directory.CreateDirectory(file);
                    Press(list, Keys.Escape);
                    Assert.StartsWith(GlobalConfig.SystemErrorMessage, gui.Messages.Last());
                    Assert.True(list.Visible && !list.IsDisposed);
                    Directory.Delete(file);

                    // With the path free again, Escape saves and the form closes.
                    Press(list, Keys.Escape);
                    Assert.True(list.IsDisposed || !list.Visible);
                });
                // The close wrote Echo after the rows in file order.
                Assert.Equal(new[] { "Acme Ltd", "Beta Co", "Echo" }, folder.Saved().Rows.Cast<DataRow>().Select(r => r["公司名称"]));
                Assert.Equal("Acme Ltd△Beta Co△Echo", Setting("SupplierCompany"));
            }
        }

        [Fact]
        public void E9_UserListAddsModifiesAndDeletesStoredUsers()
        {
            using (new ErpFolder())
            {
                // Seeds two users in plain name▲password▲flag form. They are expected back
                // unchanged unless edited.
                ConfigFileHelper.LoadOrCreateFile(GlobalConfig.ConfigFilePath)["UserInfo"] = "admin▲123▲1△guest▲pw▲2";
                Gui.Run(gui =>
                {
                    UserList users = new UserList();
                    // Init runs before Show to load the stored users into the grid.
                    users.Init();
                    users.Show();
                    DataGridView grid = Grid(users);
                    Assert.Equal(new[] { "admin", "guest" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["dc_UserName"].Value));
                    // Passwords display as six asterisks whatever their length.
                    Assert.Equal("******", grid.Rows[0].Cells["dc_PassWord"].FormattedValue);

                    // gui.Dialog acts on the edit form that btn_add or btn_modify opens.
                    gui.Dialog = form =>
                    {
                        Box(form, "txt_UserName").Text = "bob";
                        Box(form, "txt_PassWord").Text = "secret";
                        Gui.Click(form, "btn_confirm");
                    };
                    Gui.Click(users, "btn_add");
                    string[] stored = Setting("UserInfo").Split('△');
                    Assert.Equal(new[] { "admin▲123▲1", "guest▲pw▲2" }, stored.Take(2));
                    // The new user is appended third, with a hashed password and flag 2.
                    Assert.True(Hashes(stored[2], "bob", "secret", "2"));
                    Assert.Equal("******", Grid(users).Rows[2].Cells["dc_PassWord"].FormattedValue);

                    grid = Grid(users);
                    Select(grid, 0);
                    gui.Dialog = form =>
                    {
                        Assert.IsType<UserEdit>(form);
                        Assert.Equal("admin", Box(form, "txt_UserName").Text);
                        // The edit form shows the user name but leaves the password box empty.
                        Assert.Equal(string.Empty, Box(form, "txt_PassWord").Text);
                        Box(form, "txt_PassWord").Text = "456";
                        Gui.Click(form, "btn_confirm");
                    };
                    Gui.Click(users, "btn_modify");
                    stored = Setting("UserInfo").Split('△');
                    // A new password for admin is hashed and flag 1 is kept, while guest stays
                    // exactly as seeded.
                    Assert.True(Hashes(stored[0], "admin", "456", "1"));
                    Assert.Equal("guest▲pw▲2", stored[1]);

                    // 密码框留空：只改用户名，密码散列不变
                    Select(Grid(users), 2);
                    gui.Dialog = form =>
                    {
                        Box(form, "txt_UserName").Text = "bobby";
                        Gui.Click(form, "btn_confirm");
                    };
                    Gui.Click(users, "btn_modify");
                    string bob = Setting("UserInfo").Split('△')[2];
                    // The middle part is copied unchanged from the salt:hash stored for bob.
                    Assert.Equal("bobby▲" + stored[2].Split('▲')[1] + "▲2", bob);

                    gui.Dialog = form => Gui.Click(form, "btn_cancel");
                    // Cancelling adds nothing, so there are still 3 rows.
                    Gui.Click(users, "btn_add");
                    Assert.Equal(3, Grid(users).Rows.Count);

                    Select(Grid(users), 1);
                    // Deleting row 1 (guest) asks for confirmation and saves at once, leaving
                    // admin and bobby.
                    Gui.Click(users, "btn_delete");
                    Assert.Equal("确定删除该条记录吗？", gui.Messages.Last());
                    Assert.Equal(stored[0] + "△" + bob, Setting("UserInfo"));

                    Grid(users).ClearSelection();
                    // Modify with no selection reports 请选择一条记录.
                    Gui.Click(users, "btn_modify");
                    Assert.Equal("请选择一条记录", gui.Messages.Last());

                    Press(users, Keys.Escape);
                    Assert.True(users.IsDisposed || !users.Visible);
                });
            }
        }

        [Fact]
        public void E10_GlobalConfigHelpers()
        {
            Gui.Run(gui =>
            {
                Form form = new Form();
                TextBox box = new TextBox { Text = "12a" };
                ComboBox combo = new ComboBox();
                form.Controls.Add(new TextBox());
                form.Controls.Add(box);
                form.Controls.Add(combo);
                form.Show();
                // 12a is not a number, so the box gets a message, a pink background and the focus.
                Assert.Equal("请输入数字", GlobalConfig.ValidateNumber(box));
                Assert.Equal(Color.Pink, box.BackColor);
                Assert.True(box.Focused);
                box.Text = "12.5";
                // 12.5 passes, so decimals count as numbers, and the background goes back to
                // white.
                Assert.Equal(string.Empty, GlobalConfig.ValidateNumber(box));
                Assert.Equal(Color.White, box.BackColor);

                List<ComboboxSelectItem> items = new List<ComboboxSelectItem> { new ComboboxSelectItem { Name = "旧" } };
                // A null source leaves the list as it was.
                GlobalConfig.BindingData(null, 1, items, null);
                Assert.Equal("旧", items.Single().Name);
                // A △-joined source replaces the list with a placeholder at index 0 and then each
                // company, with indexes 0, 1, 2.
                GlobalConfig.BindingData("甲公司△乙公司", 1, items, null);
                Assert.Equal(new[] { "—请选择—", "甲公司", "乙公司" }, items.Select(i => i.Name));
                Assert.Equal(new[] { 0, 1, 2 }, items.Select(i => i.Index));

                GlobalConfig.BindingCombobox(combo, items);
                // Binding leaves nothing selected. SelectedValue is the item's Index, so position
                // 2 gives 乙公司 and 2.
                Assert.Equal(-1, combo.SelectedIndex);
                combo.SelectedIndex = 2;
                Assert.Equal("乙公司", combo.Text);
                Assert.Equal(2, combo.SelectedValue);

                // Only checks that the static language list is non-null afterwards.
                GlobalConfig.GetAllInstalledInputLanguages();
                Assert.NotNull(GlobalConfig.LocalLanguageList);
            });
        }
    }
}
