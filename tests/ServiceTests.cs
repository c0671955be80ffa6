/*
 * Exercises EmailHelper and CommandHelper end to end. The email tests get a Mailer from
 * ConfigDomain and ask it for the SMTP endpoint it sees. They listen there with a one-connection
 * SMTP responder on a background thread, then check the recipient, the encoded Subject header and
 * the HTML content type that arrived. The command tests put the stubs folder at the front of PATH
 * for each test instance and restore it in Dispose. Processes they kill are private, randomly
 * named copies of /bin/sleep kept in a Temp folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using AssistantClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// L23 邮件：测试配置把 SMTP 指向本机，测试自己的小 SMTP 监听收下邮件。
    /// </summary>
    public class EmailTests
    {
        /// <summary>在以测试配置为应用程序配置的域中发邮件</summary>
        public class Mailer : MarshalByRefObject
        {
            /// <summary>
            /// Mailer is a MarshalByRefObject, so calls from the test are proxied into the domain
            /// that created it, and ConfigurationManager reads that domain's configuration.
            /// </summary>
            public void Send(string address, string subject, string content)
            {
                EmailHelper.SendMailUseSmtp(address, subject, content);
            }

            /// <summary>应用程序邮件设置中的服务器地址与端口</summary>
            public IPEndPoint Server()
            {
                // The host must be a literal IP address, because IPAddress.Parse throws on a host
                // name.
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                return new IPEndPoint(IPAddress.Parse(smtp.Network.Host), smtp.Network.Port);
            }
        }

        /// <summary>收一封邮件，把收件人与邮件正文（含邮件头）记入 recipients 与 data</summary>
        private static void Receive(TcpListener listener, List<string> recipients, StringBuilder data)
        {
            // Serves one connection only. It returns on QUIT or when the client closes the stream.
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
            using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // The client waits for this 220 greeting before it sends anything.
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the command word is compared. Every command except DATA and QUIT gets a
                    // plain 250, which lets the client continue.
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "RCPT") recipients.Add(Regex.Match(line, "<(.*)>").Groups[1].Value);
                    if (verb == "DATA")
                    {
                        // Message lines are collected up to the lone "." terminator. The
                        // terminator itself is not stored.
                        writer.WriteLine("354 end with .");
                        while ((line = reader.ReadLine()) != ".") data.AppendLine(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (verb == "QUIT")
                    {
                        // Replying 221 lets the client finish QUIT; leaving the using blocks then
                        // closes the connection.
                        writer.WriteLine("221 bye");
                        return;
                    }
                    else
                    {
                        writer.WriteLine("250 OK");
                    }
                }
            }
        }

        [Fact]
        public void L23_SendsThroughTheConfiguredSmtpServer()
        {
            // The endpoint comes from the same Mailer, so the listener binds exactly where Send
            // will connect.
            Mailer mailer = ConfigDomain.Create<Mailer>();
            TcpListener listener = new TcpListener(mailer.Server());
            listener.Start();
            List<string> recipients = new List<string>();
            StringBuilder data = new StringBuilder();
            // The responder needs its own thread because Send is called on this one and needs a
            // peer answering at the same time.
            Thread server = new Thread(() => Receive(listener, recipients, data));
            server.Start();
            try
            {
                mailer.Send("buyer@example.com", "订单确认", "<b>已发货</b>");
                // Waits up to 10 seconds for the responder to finish. A timeout fails the test
                // instead of hanging it.
                Assert.True(server.Join(10000));
            }
            finally
            {
                // Stopping in finally frees the port even when Send throws or the join times out.
                listener.Stop();
            }
            Assert.Equal(new[] { "buyer@example.com" }, recipients);
            // The subject may arrive as an encoded word in either B (Base64) or Q encoding. Group
            // 1 captures the letter and group 2 the encoded text.
            Match subject = Regex.Match(data.ToString(), @"^Subject: =\?utf-8\?([BQ])\?(.*)\?=", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            string text = subject.Groups[2].Value;
            // Q text is decoded by turning "=" into "%" and "_" into "+", then URL-decoding as
            // UTF-8; for example "a_b" becomes "a+b" and then "a b".
            Assert.Equal("订单确认", subject.Groups[1].Value.ToUpper() == "B"
                ? Encoding.UTF8.GetString(Convert.FromBase64String(text))
                : System.Web.HttpUtility.UrlDecode(text.Replace("=", "%").Replace("_", "+"), Encoding.UTF8));
            // Matches anywhere in the received data, headers included.
            Assert.Contains("text/html", data.ToString());
        }

        /// <summary>
        /// No listener is started here, so the configured endpoint must have nothing listening
        /// while this test runs.
        /// </summary>
        [Fact]
        public void L23_AFailedSendReachesTheCaller()
        {
            // 没有监听时发送失败，错误抛给调用者
            Exception failed = Record.Exception(() => ConfigDomain.Create<Mailer>().Send("buyer@example.com", "无人接收", "内容"));
            Assert.StartsWith("发送邮件时出现错误", failed.Message);
        }
    }

    /// <summary>
    /// L22 命令：stubs/cmd.exe 替身放在 PATH 上。结束的进程是测试自己启动的、名字唯一的 sleep 副本。
    /// </summary>
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// Resolved four levels above the test output directory, once per class.
        /// </summary>
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
        /// <summary>
        /// PATH as it was before the constructor changed it; Dispose writes it back.
        /// </summary>
        private readonly string _path = Environment.GetEnvironmentVariable("PATH");
        private readonly Temp _temp = new Temp();

        public CommandTests()
        {
            // Prepending makes stubs win over every existing entry. PATH is process-wide, so all
            // threads see the change until Dispose.
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + _path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _path);
            _temp.Dispose();
        }

        /// <summary>启动一个名字唯一的 sleep 副本</summary>
        private Process StartSleeper(out string name)
        {
            // Eight hex characters from a GUID give a name that no unrelated process shares, so
            // killing by this name hits only this copy.
            name = "slp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The copy must be made executable, and chmod must finish, before it can be started.
            File.Copy("/bin/sleep", _temp[name]);
            Process process = Process.Start(new ProcessStartInfo("/bin/chmod", "+x " + _temp[name]) { UseShellExecute = false });
            process.WaitForExit();
            // Sleeping 60 seconds keeps the process alive long enough for the kill to be observed.
            return Process.Start(new ProcessStartInfo(_temp[name], "60") { UseShellExecute = false });
        }

        [Fact]
        public void L22_RunCmdReturnsTheOutput()
        {
            // Output is expected verbatim, including the trailing newline and non-ASCII text.
            Assert.Equal("你好 world\n", CommandHelper.RunCmd("echo 你好 world"));
            // 错误输出多于管道容量时也不会卡住
            System.Threading.Tasks.Task<string> noisy = System.Threading.Tasks.Task.Run(() => CommandHelper.RunCmd("head -c 300000 /dev/zero >&2; echo 完成"));
            Assert.True(noisy.Wait(10000));
            Assert.Equal("完成\n", noisy.Result);
        }

        [Fact]
        public void L22_CloseAppByIdAndByName()
        {
            string name;
            Process byId = StartSleeper(out name);
            // The id is padded with spaces, and the reply is expected to mention it.
            Assert.Contains(byId.Id.ToString(), CommandHelper.CloseAppById(" " + byId.Id + " "));
            Assert.True(byId.WaitForExit(5000));
            // Non-numeric input yields an empty string rather than an exception.
            Assert.Equal(string.Empty, CommandHelper.CloseAppById("不是数字"));

            Process byName = StartSleeper(out name);
            // Gives the new process time to become visible under its name before it is looked up.
            Thread.Sleep(200);
            Assert.Contains(byName.Id.ToString(), CommandHelper.CloseAppByName(name));
            Assert.True(byName.WaitForExit(5000));
            Assert.Equal("进程名参数为空", CommandHelper.CloseAppByName(""));
        }

        [Fact]
        public void L22_DeleteFolderOrFileFast()
        {
            _temp.Write("tree/a.txt", "a");
            _temp.Write("tree/sub/b.txt", "b");
            // With "del", files are removed but folders stay: b.txt goes and sub remains.
            CommandHelper.DeleteFolderOrFileFast(_temp["tree/sub"], "del");
            Assert.False(File.Exists(_temp["tree/sub/b.txt"]));
            Assert.True(Directory.Exists(_temp["tree/sub"]));
            // With no mode given, the whole tree is expected to be removed.
            CommandHelper.DeleteFolderOrFileFast(_temp["tree"]);
            Assert.False(Directory.Exists(_temp["tree"]));
        }
    }
}
