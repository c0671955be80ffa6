/*
 * Test support for code that opens Windows Forms dialogs or reads the program's supplier file,
 * with test parallelization turned off for the whole assembly so tests that change the current
 * directory or Application.OpenForms do not overlap. Gui.Run starts an STA thread, runs the test
 * body there while a 50 millisecond Forms timer calls AnswerDialogs, then rethrows any failure on
 * the calling thread with its original stack. AnswerDialogs reads private fields of the forms
 * behind message boxes, folder browsers and file dialogs to record text, enter FilePath and set a
 * result; Field, Call, Click and Open give tests the same reflective reach. ErpFolder copies
 * suda.cdlx into a fresh temporary folder, makes it the current directory, can append rows, and
 * restores the directory and deletes the folder on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AssistantClass;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Windows Forms 测试辅助：在自己的 STA 线程上运行测试，回答其间弹出的消息框与文件对话框。
    /// </summary>
    public sealed class Gui
    {
        /// <summary>
        /// Public is included so Field and Call also find public members under the same flags.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>弹出过的消息框文字，按先后顺序</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>消息框的回答</summary>
        public DialogResult Answer = DialogResult.OK;

        /// <summary>文件对话框中输入的路径；为 null 时取消对话框</summary>
        public string FilePath;

        /// <summary>回答下一个打开的模态窗体（消息框与文件对话框以外），用过即清除</summary>
        public Action<Form> Dialog;

        /// <summary>
        /// 在新的 STA 线程上运行测试体；每 50 毫秒回答一次打开的对话框。
        /// </summary>
        public static void Run(Action<Gui> body)
        {
            // Mono 的文件对话框从桌面文件夹开始，该文件夹不存在时无法保存
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Gui gui = new Gui();
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // A Forms timer ticks on this thread's message loop, which keeps running inside a
                // modal dialog, so AnswerDialogs can close a dialog from within the call that is
                // blocked on it.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => gui.AnswerDialogs();
                timer.Start();
                try
                {
                    body(gui);
                }
                catch (Exception ex)
                {
                    // The exception is kept instead of rethrown here, because an exception on this
                    // thread would not reach the xUnit caller.
                    error = ex;
                }
                finally
                {
                    // Disposing the forms still open keeps them out of Application.OpenForms for
                    // the next test.
                    timer.Dispose();
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Dispose();
                    }
                }
            });
            // Windows Forms dialogs require a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A body stuck on an unanswered dialog fails the test after two minutes instead of
            // hanging the run.
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "界面测试超时");
            if (error != null)
            {
                // ExceptionDispatchInfo rethrows the original exception with its stack trace
                // intact.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private void AnswerDialogs()
        {
            // The forms are copied into a list because answering a dialog can close it and change
            // Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // The private owner field links the form on screen to the dialog component that
                // opened it.
                FieldInfo owner = form.GetType().GetField("owner", Hidden);
                if (form.GetType().Name == "MessageBoxForm")
                {
                    // Message text comes from a private field and is recorded before the box is
                    // closed with Answer.
                    Messages.Add((string)form.GetType().GetField("msgbox_text", Hidden).GetValue(form));
                    form.DialogResult = Answer;
                }
                else if (owner != null && owner.GetValue(form) is FolderBrowserDialog)
                {
                    if (FilePath != null)
                    {
                        ((FolderBrowserDialog)owner.GetValue(form)).SelectedPath = FilePath;
                    }
                    // Setting DialogResult on the modal form closes it; a null FilePath means
                    // cancel.
                    form.DialogResult = FilePath == null ? DialogResult.Cancel : DialogResult.OK;
                }
                else if (owner != null && owner.GetValue(form) is FileDialog)
                {
                    FileDialog dialog = (FileDialog)owner.GetValue(form);
                    if (FilePath == null)
                    {
                        // Cancel and move on without typing a name or clicking.
                        form.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    ((ComboBox)Field(dialog, "fileNameComboBox")).Text = FilePath;
                    // 稍后再点，使对话框随后弹出的消息框也能在下一次计时中回答
                    Button openSave = (Button)Field(dialog, "openSaveButton");
                    form.BeginInvoke((Action)(() => openSave.PerformClick()));
                }
                else if (form.Modal && Dialog != null)
                {
                    // The handler is cleared before it runs, so it answers one form only, even if
                    // it opens another modal form.
                    Action<Form> answer = Dialog;
                    Dialog = null;
                    answer(form);
                }
            }
        }

        /// <summary>读取对象的非公开字段</summary>
        public static object Field(object target, string name)
        {
            Type type = target.GetType();
            // The search climbs base types until one declares the field; if none does, type
            // becomes null and the next GetField call throws.
            while (type.GetField(name, Hidden) == null)
            {
                type = type.BaseType;
            }
            return type.GetField(name, Hidden).GetValue(target);
        }

        /// <summary>调用对象的非公开方法</summary>
        public static object Call(object target, string name, params object[] args)
        {
            // Unlike Field, Call looks only at the runtime type, so a private method declared on a
            // base type is not found.
            return target.GetType().GetMethod(name, Hidden).Invoke(target, args);
        }

        /// <summary>点击窗体上名为 name 的按钮或菜单项</summary>
        public static void Click(object form, string name)
        {
            // Anything that is not a ToolStripItem is treated as a Button.
            object item = Field(form, name);
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
                ((Button)item).PerformClick();
        }

        /// <summary>当前打开的某类窗体</summary>
        public static T Open<T>() where T : Form
        {
            // Last picks the most recently opened form of that type; with none open,
            // Enumerable.Last throws InvalidOperationException.
            return Application.OpenForms.OfType<T>().Last();
        }
    }

    /// <summary>
    /// 每个 ERP 测试的工作目录：一个临时文件夹，内有程序附带的供应商文件的副本（可加几行数据）。
    /// </summary>
    public sealed class ErpFolder : IDisposable
    {
        /// <summary>供应商文件的 13 列</summary>
        public static readonly string[] Columns = NPOIHelper.Excel2DataTable(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "suda.cdlx"))
            .Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

        /// <summary>
        /// The current directory is saved so Dispose can restore it.
        /// </summary>
        private readonly string _previous = Environment.CurrentDirectory;

        /// <summary>
        /// A GUID in the name gives each instance its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "erp-" + Guid.NewGuid().ToString("N"));

        /// <summary>建立工作目录；每行给出前几列（分组、公司名称、联系人姓名……）</summary>
        public ErpFolder(params string[][] rows)
        {
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "suda.cdlx"), Path.Combine(Folder, "suda.cdlx"));
            // Relative paths such as suda.cdlx now resolve inside the copy, both for the code
            // below and for the code under test.
            Environment.CurrentDirectory = Folder;
            if (rows.Length > 0)
            {
                // Each row is appended in column order; a row with fewer values than columns
                // leaves the remaining columns at their defaults.
                DataTable table = NPOIHelper.Excel2DataTable("suda.cdlx");
                foreach (string[] row in rows)
                {
                    table.Rows.Add(row);
                }
                // The extended table is written back over the copy so the code under test reads
                // the added rows.
                NPOIHelper.TableToExcelForXLS(table, "suda.cdlx");
            }
        }

        /// <summary>供应商文件现在的内容</summary>
        public DataTable Saved()
        {
            // The full path keeps this read independent of the current directory.
            return NPOIHelper.Excel2DataTable(Path.Combine(Folder, "suda.cdlx"));
        }

        public void Dispose()
        {
            // The old directory is restored first so the process no longer points into the folder
            // being deleted.
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Folder, true);
        }
    }
}
