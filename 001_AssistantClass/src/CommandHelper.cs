/*
 * Runs shell commands through cmd.exe and returns the text they write to standard output. The kill
 * and delete helpers only build a taskkill, rmdir or del command line and pass it to RunCmd, so
 * their results are that command's printed output. Error output is read in the background and is
 * not part of any returned string.
 */
using System;
using System.Diagnostics;

namespace AssistantClass
{
    /// <summary>
    /// to run cmd.
    /// 运行cmd帮助类。
    /// </summary>
    public class CommandHelper
    {
        /// <summary>
        /// 执行CMD命令
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string RunCmd(string command)
        {
            // Starts a hidden cmd.exe with all three standard streams redirected. The method
            // returns once standard output reaches its end.
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            // "/c" makes cmd.exe run the one command and then exit, which closes standard output
            // so that ReadToEnd below can finish.
            p.StartInfo.Arguments = "/c " + command;
            // Redirecting the streams requires UseShellExecute to be false; with true, starting
            // the process throws.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // 错误输出也要读走，否则写满管道的命令会一直等待
            p.BeginErrorReadLine();

            // Blocks until the command's standard output closes, normally when the command exits.
            // An empty string means the command printed nothing to standard output.
            return p.StandardOutput.ReadToEnd();
        }

        ///<summary>
        ///关闭指定Id的程序（windows环境中可以关闭所有权限的进程）
        ///</summary>
        public static string CloseAppById(string ectdProcessId = "")
        {
            int processId;
            // Only input that parses as an integer after trimming leads to a taskkill call. For
            // example, " 1234 " runs "taskkill /pid 1234 /f /t". Null, empty or non-numeric input
            // such as "abc" returns an empty string without starting cmd.exe.
            if (!string.IsNullOrEmpty(ectdProcessId) && int.TryParse(ectdProcessId.Trim(), out processId))
            {
                // /f forces the process to end, and /t also ends the child processes it started.
                return RunCmd("taskkill /pid " + processId + " /f /t");
            }
            return string.Empty;
        }

        ///<summary>
        ///关闭指定名称的程序（多个）
        ///</summary>
        public static string CloseAppByName(string ectdProcessName = "")
        {
            string resMsg = string.Empty;
            string tmpMsg = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(ectdProcessName))
                {
                    // Each process that matches the name is killed by its own taskkill call, by
                    // Id. GetProcessesByName expects the name without its ".exe" extension, and no
                    // match leaves resMsg empty.
                    Process[] arrPs = Process.GetProcessesByName(ectdProcessName);
                    foreach (Process p in arrPs)
                    {
                        tmpMsg = RunCmd("taskkill /pid " + p.Id + " /f /t");
                        if (!string.IsNullOrEmpty(tmpMsg))
                        {
                            // Each kill's output is appended, followed by a blank line. A kill
                            // that printed nothing adds nothing.
                            resMsg = resMsg + tmpMsg + "\r\n\r\n";
                        }
                    }
                }
                else
                {
                    resMsg = "进程名参数为空";
                }

            }
            catch (Exception ex)
            {
                // An exception replaces any output gathered so far with the exception text.
                resMsg = ex.ToString();
            }
            return resMsg;
        }

        /// <summary>
        /// 删除文件夹或者是文件夹中的所有文件
        /// </summary>
        public static string DeleteFolderOrFileFast(string folderPath, string deleteMode = "", bool isDeleteChildFolder = true, bool isSilentMode = true)
        {
            string deleteModel = string.Empty;
            // Only "rmdir" or "del" in any letter case is accepted, and it keeps the caller's
            // casing. Any other value, including the empty default, falls back to rmdir.
            switch (deleteMode.ToLower())
            {
                case "rmdir":
                case "del":
                    deleteModel = deleteMode;
                    break;
                default:
                    deleteModel = "rmdir"; //不传默认为rmdir格式
                    break;
            }
            // Quote characters are removed before the path is wrapped in quotes, so a path with
            // spaces stays one argument. A null path becomes "".
            string quotedPath = "\"" + (folderPath ?? string.Empty).Replace("\"", string.Empty) + "\"";
            // Example: "C:\a b" with the defaults gives `rmdir "C:\a b" /S  /Q `. /S removes the
            // whole subtree and /Q suppresses the confirmation prompt.
            string cmdStr = deleteModel + " " + quotedPath + (isDeleteChildFolder ? " /S " : string.Empty) + (isSilentMode ? " /Q " : string.Empty);
            return RunCmd(cmdStr);
        }
    }
}
