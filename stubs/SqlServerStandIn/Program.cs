// 替身（stand-in）：SQL Server 的替身程序。用法：SqlServerStandIn.exe <端口> <日志文件>
// 只在 127.0.0.1 的该端口上监听，收到的语句按事务规则记入日志文件。
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("用法：SqlServerStandIn.exe <端口> <日志文件>");
                return 2;
            }
            TdsServer server = new TdsServer(port, args[1]);
            server.Start();
            Console.WriteLine("SQL Server 替身在 127.0.0.1:" + port + " 监听，日志：" + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
