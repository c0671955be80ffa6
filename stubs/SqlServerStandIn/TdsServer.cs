// 替身（stand-in）：SQL Server 的 TDS 7.4 服务端，只实现 Mono 的 System.Data.SqlClient（托管 SNI）用到的部分（MS-TDS）：
// PRELOGIN（不支持加密）、LOGIN7（LOGINACK 与环境变更）、事务管理请求（开始、提交、回滚）、SQL 批处理与 RPC（只回 DONE，没有结果集）。
// 事务中收到的语句先保留，提交时逐行追加到日志文件，回滚时丢弃；事务外的语句立即追加。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// SQL Server 替身：在 127.0.0.1 上监听，把收到的语句记入日志文件
    /// </summary>
    public class TdsServer : IDisposable
    {
        // 包类型
        private const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        // 事务管理请求类型
        private const ushort BeginTransaction = 5, CommitTransaction = 7, RollbackTransaction = 8;

        private readonly TcpListener _listener;
        private readonly string _journal;
        private readonly object _journalLock = new object();
        private long _lastDescriptor;

        public TdsServer(int port, string journal)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _journal = journal;
        }

        /// <summary>开始监听，每个连接一个线程</summary>
        public void Start()
        {
            _listener.Start();
            Thread accept = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = _listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // 监听已停止
                }
                catch (ObjectDisposedException)
                {
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        /// <summary>一个连接：它的包大小和当前事务（描述符与保留的语句）</summary>
        private class Connection
        {
            public NetworkStream Stream;
            public int PacketSize = 4096;
            public byte[] Descriptor;
            public readonly List<string> Held = new List<string>();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                Connection connection = new Connection { Stream = client.GetStream() };
                try
                {
                    byte type;
                    byte[] message;
                    while (ReadMessage(connection.Stream, out type, out message))
                    {
                        Send(connection, Answer(connection, type, message));
                    }
                }
                catch (IOException)
                {
                    // 客户端断开
                }
            }
        }

        private byte[] Answer(Connection connection, byte type, byte[] message)
        {
            switch (type)
            {
                case PreLogin:
                    return PreLoginResponse();
                case Login7:
                    return LoginResponse(connection, message);
                case TransactionManager:
                    return TransactionResponse(connection, message);
                case SqlBatch:
                    // Batches are neither parsed nor run, so a statement that SQL Server would
                    // reject still gets a success DONE with a zero row count and is journalled.
                    Record(connection, Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)));
                    return Done(0xFD, 0);
                case Rpc:
                    Record(connection, RpcStatement(message));
                    return Done(0xFE, 0);
                case Attention:
                    return Done(0xFD, 0x0020);
                default:
                    return Done(0xFD, 0);
            }
        }

        #region 包

        /// <summary>读一条消息：一个或多个包，直到状态带 EOM（0x01）</summary>
        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            message = null;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return false;
                }
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body, body.Length))
                {
                    return false;
                }
                data.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            message = data.ToArray();
            return true;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>把响应（表格结果，类型 0x04）按包大小分包发送</summary>
        private static void Send(Connection connection, byte[] response)
        {
            int chunk = connection.PacketSize - 8;
            byte packetId = 1;
            for (int offset = 0; offset < response.Length || offset == 0; offset += chunk)
            {
                int length = Math.Min(chunk, response.Length - offset);
                bool last = offset + length >= response.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[5] = 51;
                packet[6] = packetId++;
                Array.Copy(response, offset, packet, 8, length);
                connection.Stream.Write(packet, 0, packet.Length);
                if (last)
                {
                    break;
                }
            }
            connection.Stream.Flush();
        }

        /// <summary>ALL_HEADERS 的长度（消息开头的 DWORD）</summary>
        private static int HeadersLength(byte[] message)
        {
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        #endregion

        #region 登录

        private static byte[] PreLoginResponse()
        {
            // 选项：VERSION、ENCRYPTION（不支持）、INSTOPT、THREADID（空）、MARS（关），然后是终止符
            byte[][] options =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 }
            };
            MemoryStream header = new MemoryStream();
            MemoryStream data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                header.WriteByte((byte)i);
                WriteUInt16BigEndian(header, offset + (int)data.Length);
                WriteUInt16BigEndian(header, options[i].Length);
                data.Write(options[i], 0, options[i].Length);
            }
            header.WriteByte(0xFF);
            data.WriteTo(header);
            return header.ToArray();
        }

        /// <summary>
        /// The login name and password are never read, so every login succeeds here, whereas SQL
        /// Server checks them and answers a failed login with an ERROR token.
        /// </summary>
        private static byte[] LoginResponse(Connection connection, byte[] login)
        {
            // LOGIN7：包大小在偏移 8，数据库名的偏移与长度（字符数）在 68 与 70
            int packetSize = BitConverter.ToInt32(login, 8);
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            MemoryStream tokens = new MemoryStream();
            // Any requested database is accepted and reported as the current one, while SQL Server
            // fails the login when that database cannot be opened.
            EnvChange(tokens, 1, BVarChar(string.IsNullOrEmpty(database) ? "master" : database), BVarChar("master"));
            // 排序规则 SQL_Latin1_General_CP1_CI_AS
            EnvChange(tokens, 7, BVarByte(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }), BVarByte(new byte[0]));
            EnvChange(tokens, 4, BVarChar(packetSize.ToString()), BVarChar(connection.PacketSize.ToString()));

            MemoryStream ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            byte[] name = BVarChar("SQL Server stand-in");
            ack.Write(name, 0, name.Length);
            ack.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            tokens.WriteByte(0xAD);
            WriteUInt16(tokens, (int)ack.Length);
            ack.WriteTo(tokens);

            byte[] done = Done(0xFD, 0);
            tokens.Write(done, 0, done.Length);
            connection.PacketSize = packetSize;
            return tokens.ToArray();
        }

        #endregion

        #region 事务与语句

        private byte[] TransactionResponse(Connection connection, byte[] message)
        {
            int position = HeadersLength(message);
            ushort request = BitConverter.ToUInt16(message, position);
            MemoryStream tokens = new MemoryStream();
            if (request == BeginTransaction)
            {
                Begin(connection, tokens);
            }
            else if ((request == CommitTransaction || request == RollbackTransaction) && connection.Descriptor != null)
            {
                if (request == CommitTransaction)
                {
                    lock (_journalLock)
                    {
                        File.AppendAllLines(_journal, connection.Held, Encoding.UTF8);
                    }
                }
                connection.Held.Clear();
                EnvChange(tokens, (byte)(request == CommitTransaction ? 9 : 10), BVarByte(new byte[0]), BVarByte(connection.Descriptor));
                connection.Descriptor = null;
                // 名称之后的 fBeginXact 标志要求紧接着开始一个新事务
                int name = position + 2;
                int flag = name + 1 + message[name] * 2;
                if (flag < message.Length && message[flag] != 0)
                {
                    Begin(connection, tokens);
                }
            }
            byte[] done = Done(0xFD, 0);
            tokens.Write(done, 0, done.Length);
            return tokens.ToArray();
        }

        /// <summary>开始事务：新的 8 字节描述符</summary>
        private void Begin(Connection connection, MemoryStream tokens)
        {
            connection.Descriptor = BitConverter.GetBytes(Interlocked.Increment(ref _lastDescriptor));
            connection.Held.Clear();
            EnvChange(tokens, 8, BVarByte(connection.Descriptor), BVarByte(new byte[0]));
        }

        /// <summary>记下一条语句：事务中先保留，否则立即追加到日志</summary>
        private void Record(Connection connection, string statement)
        {
            string line = statement.Replace("\r", " ").Replace("\n", " ");
            if (connection.Descriptor != null)
            {
                connection.Held.Add(line);
                return;
            }
            lock (_journalLock)
            {
                File.AppendAllLines(_journal, new[] { line }, Encoding.UTF8);
            }
        }

        /// <summary>
        /// RPC 请求的语句：sp_executesql 为其语句加上各参数的值，其他存储过程为 EXEC 加参数。
        /// 参数值只认 NVARCHAR/NCHAR 与整数类型，遇到其他类型就不再往下读值。
        /// </summary>
        private static string RpcStatement(byte[] message)
        {
            int position = HeadersLength(message);
            string procedure;
            ushort nameLength = BitConverter.ToUInt16(message, position);
            position += 2;
            if (nameLength == 0xFFFF)
            {
                ushort id = BitConverter.ToUInt16(message, position);
                position += 2;
                procedure = id == 10 ? "sp_executesql" : "sp#" + id;
            }
            else
            {
                procedure = Encoding.Unicode.GetString(message, position, nameLength * 2);
                position += nameLength * 2;
            }
            position += 2;

            List<string> names = new List<string>();
            List<string> values = new List<string>();
            while (position < message.Length)
            {
                string name = Encoding.Unicode.GetString(message, position + 1, message[position] * 2);
                position += 1 + message[position] * 2 + 1;
                string value;
                if (!ReadValue(message, ref position, out value))
                {
                    break;
                }
                names.Add(name);
                values.Add(value);
            }

            StringBuilder statement = new StringBuilder();
            int first = 0;
            if (procedure == "sp_executesql" && values.Count > 0)
            {
                statement.Append(Unquote(values[0]));
                first = Math.Min(2, values.Count);
            }
            else
            {
                statement.Append("EXEC ").Append(procedure);
            }
            for (int i = first; i < values.Count; i++)
            {
                statement.Append(i == first ? " " : ", ").Append(names[i]).Append('=').Append(values[i]);
            }
            return statement.ToString();
        }

        private static string Unquote(string value)
        {
            return value.StartsWith("N'") ? value.Substring(2, value.Length - 3).Replace("''", "'") : value;
        }

        /// <summary>读一个参数的 TYPE_INFO 与值，写成 SQL 字面量</summary>
        private static bool ReadValue(byte[] message, ref int position, out string value)
        {
            byte type = message[position++];
            value = null;
            switch (type)
            {
                case 0xE7:
                case 0xEF:
                    {
                        ushort maxLength = BitConverter.ToUInt16(message, position);
                        position += 2 + 5;
                        byte[] text;
                        if (maxLength == 0xFFFF)
                        {
                            // PLP：总长度，再逐块读到长度为 0 的块
                            ulong total = BitConverter.ToUInt64(message, position);
                            position += 8;
                            if (total == ulong.MaxValue)
                            {
                                value = "NULL";
                                return true;
                            }
                            MemoryStream chunks = new MemoryStream();
                            int chunk;
                            while ((chunk = BitConverter.ToInt32(message, position)) != 0)
                            {
                                chunks.Write(message, position + 4, chunk);
                                position += 4 + chunk;
                            }
                            position += 4;
                            text = chunks.ToArray();
                        }
                        else
                        {
                            ushort length = BitConverter.ToUInt16(message, position);
                            position += 2;
                            if (length == 0xFFFF)
                            {
                                value = "NULL";
                                return true;
                            }
                            text = new byte[length];
                            Array.Copy(message, position, text, 0, length);
                            position += length;
                        }
                        value = "N'" + Encoding.Unicode.GetString(text).Replace("'", "''") + "'";
                        return true;
                    }
                case 0x26:
                    {
                        position++;
                        int length = message[position++];
                        value = length == 0 ? "NULL" : ReadInteger(message, position, length);
                        position += length;
                        return true;
                    }
                case 0x30:
                case 0x34:
                case 0x38:
                case 0x7F:
                    {
                        int length = type == 0x30 ? 1 : type == 0x34 ? 2 : type == 0x38 ? 4 : 8;
                        value = ReadInteger(message, position, length);
                        position += length;
                        return true;
                    }
                default:
                    return false;
            }
        }

        private static string ReadInteger(byte[] message, int position, int length)
        {
            switch (length)
            {
                case 1: return message[position].ToString();
                case 2: return BitConverter.ToInt16(message, position).ToString();
                case 4: return BitConverter.ToInt32(message, position).ToString();
                default: return BitConverter.ToInt64(message, position).ToString();
            }
        }

        #endregion

        #region 令牌

        /// <summary>DONE（0xFD）或 DONEPROC（0xFE）：状态、当前命令、行数</summary>
        private static byte[] Done(byte token, int status)
        {
            MemoryStream done = new MemoryStream();
            done.WriteByte(token);
            WriteUInt16(done, status);
            WriteUInt16(done, 0);
            done.Write(new byte[8], 0, 8);
            return done.ToArray();
        }

        private static void EnvChange(MemoryStream tokens, byte type, byte[] newValue, byte[] oldValue)
        {
            tokens.WriteByte(0xE3);
            WriteUInt16(tokens, 1 + newValue.Length + oldValue.Length);
            tokens.WriteByte(type);
            tokens.Write(newValue, 0, newValue.Length);
            tokens.Write(oldValue, 0, oldValue.Length);
        }

        private static byte[] BVarChar(string value)
        {
            byte[] text = Encoding.Unicode.GetBytes(value);
            byte[] result = new byte[text.Length + 1];
            result[0] = (byte)value.Length;
            text.CopyTo(result, 1);
            return result;
        }

        private static byte[] BVarByte(byte[] value)
        {
            byte[] result = new byte[value.Length + 1];
            result[0] = (byte)value.Length;
            value.CopyTo(result, 1);
            return result;
        }

        private static void WriteUInt16(Stream stream, int value)
        {
            stream.WriteByte((byte)value);
            stream.WriteByte((byte)(value >> 8));
        }

        private static void WriteUInt16BigEndian(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        #endregion
    }
}
