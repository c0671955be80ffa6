/*
 * Tests the TransactionProcess overloads against a TdsServer. The class fixture starts it once, on
 * the port from key001's data source, and it writes statements to a journal file. Each test gets a
 * Driver from ConfigDomain. The Driver runs parameterized inserts on the connection and
 * SqlTransaction that GetTransaction returns, and turns results and exceptions into strings that
 * cross back as text. Tests match the journal against Line's format. State must read "0,0,False"
 * afterwards: no waiting tasks, no exception tracks and no transaction left.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using AssistantClass;
using SqlServerStandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// L16 事务：TransactionProcess 的各重载经 SQL Server 替身执行参数化的 INSERT，日志文件记下提交的语句。
    /// </summary>
    public class TransactionTests : IClassFixture<TransactionTests.Server>
    {
        /// <summary>按测试配置中 key001 的端口在本机启动替身</summary>
        public sealed class Server : IDisposable
        {
            public readonly string Journal = Path.GetTempFileName();
            private readonly TdsServer _server;

            public Server()
            {
                string dataSource = ConfigDomain.Create<Driver>().DataSource();
                _server = new TdsServer(int.Parse(dataSource.Split(',')[1]), Journal);
                _server.Start();
            }

            public void Dispose()
            {
                _server.Dispose();
                // GetTempFileName created the journal, so it is deleted once the server has
                // stopped.
                File.Delete(Journal);
            }
        }

        /// <summary>在以测试配置为应用程序配置的域中运行事务；结果与错误以文字带回</summary>
        public class Driver : MarshalByRefObject
        {
            /// <summary>
            /// Every call on this Driver shares this instance, including nested calls, so inner and
            /// outer TransactionProcess work on the same state.
            /// </summary>
            private readonly Transaction _transaction = new Transaction();

            public string DataSource()
            {
                return new SqlConnectionStringBuilder(ConfigurationManager.AppSettings["key001"]).DataSource;
            }

            private void Insert(string company)
            {
                // The command gets both the connection and the current transaction, because
                // SqlClient refuses a command without the transaction while a local one is open.
                SqlTransaction trans = _transaction.GetTransaction();
                SqlCommand command = new SqlCommand("INSERT INTO 供应商 (公司名称) VALUES (@公司名称)", trans.Connection, trans);
                command.Parameters.AddWithValue("@公司名称", company);
                command.ExecuteNonQuery();
            }

            /// <summary>
            /// Turns any exception into "TypeName：Message". For example, throwing
            /// InvalidOperationException("写入失败") gives "InvalidOperationException：写入失败".
            /// </summary>
            private static string Outcome(Action run)
            {
                try
                {
                    run();
                    return "成功";
                }
                catch (Exception ex)
                {
                    return ex.GetType().Name + "：" + ex.Message;
                }
            }

            public string Action(string company, bool fail)
            {
                return Outcome(() => _transaction.TransactionProcess(() =>
                {
                    Insert(company);
                    if (fail) throw new InvalidOperationException("写入失败");
                }));
            }

            public string ActionWithCallbacks(string company, bool fail)
            {
                // Stays "无" unless a callback runs, so the result shows which one fired.
                string called = "无";
                string outcome = Outcome(() => _transaction.TransactionProcess(() =>
                {
                    Insert(company);
                    if (fail) throw new InvalidOperationException("写入失败");
                }, () => called = "callback", ex => called = "failCallback：" + ex.Message));
                return outcome + "，" + called;
            }

            public string ActionOfT(string company)
            {
                // Insert is passed as the Action<string>, with company as its argument.
                return Outcome(() => _transaction.TransactionProcess<string>(Insert, company));
            }

            /// <summary>
            /// This method is not wrapped in Outcome, so its exception reaches the test, which
            /// expects InvalidOperationException.
            /// </summary>
            public string Func(string company, bool fail = false)
            {
                return _transaction.TransactionProcess(() =>
                {
                    Insert(company);
                    if (fail) throw new InvalidOperationException("写入失败");
                    return company.Length.ToString();
                });
            }

            public string FuncOfT(string company)
            {
                return _transaction.TransactionProcess(c =>
                {
                    Insert(c);
                    // A three-character name returns 3.
                    return c.Length;
                }, company).ToString();
            }

            /// <summary>外层事务中套一个内层事务；inside 在内层返回后、外层结束前读日志</summary>
            public string Nested(string outer, string inner, bool innerFails, Func<string> inside)
            {
                // Set only when the outer action gets past the inner call. It stays null when the
                // inner call throws, leaving nothing after "｜".
                string seen = null;
                string outcome = Outcome(() => _transaction.TransactionProcess(() =>
                {
                    Insert(outer);
                    _transaction.TransactionProcess(() =>
                    {
                        Insert(inner);
                        if (innerFails) throw new InvalidOperationException("内层失败");
                    }, null, null);
                    // Runs after the inner call returns and before the outer one ends. The test
                    // expects the inner insert to be absent from the journal here.
                    seen = inside();
                }, null, null));
                return outcome + "｜" + seen;
            }

            /// <summary>操作留下一个未关闭的读取器，最外层的提交因此失败</summary>
            private void InsertLeavingReaderOpen(string company)
            {
                Insert(company);
                SqlTransaction trans = _transaction.GetTransaction();
                // The reader is never closed, so the outermost commit is expected to throw
                // InvalidOperationException.
                new SqlCommand("SELECT 1", trans.Connection, trans).ExecuteReader();
            }

            public string ActionWhoseCommitFails(string company)
            {
                string called = "无";
                string outcome = Outcome(() => _transaction.TransactionProcess(() => InsertLeavingReaderOpen(company), () => called = "callback", ex => called = "failCallback：" + ex.GetType().Name));
                return outcome + "，" + called;
            }

            public string FuncWhoseCommitFails(string company)
            {
                return Outcome(() => _transaction.TransactionProcess(() =>
                {
                    InsertLeavingReaderOpen(company);
                    return company;
                }));
            }

            /// <summary>本线程的任务计数、异常跟踪数，以及是否还有事务</summary>
            public string State()
            {
                // The three values are joined with commas; a clean thread reads "0,0,False".
                return TaskHelper.GetWaitTaskCount() + "," + TaskHelper.GetExceptionTrack().Count + "," + (_transaction.GetTransaction() != null);
            }
        }

        /// <summary>
        /// Handed to Driver as a delegate. Being a MarshalByRefObject, its Read runs in the test's
        /// domain rather than being copied into the other one.
        /// </summary>
        public class Reader : MarshalByRefObject
        {
            public string Path;

            public string Read()
            {
                return File.ReadAllText(Path);
            }
        }

        private readonly Server _server;
        /// <summary>
        /// A new Driver for each test instance, while the fixture's server is shared across the
        /// class.
        /// </summary>
        private readonly Driver _driver = ConfigDomain.Create<Driver>();

        public TransactionTests(Server server)
        {
            _server = server;
        }

        private string[] Journal()
        {
            return File.ReadAllLines(_server.Journal);
        }

        private string Line(string company)
        {
            // An expected journal line: the statement, then the parameter name and the value as an
            // N'' literal.
            return "INSERT INTO 供应商 (公司名称) VALUES (@公司名称) @公司名称=N'" + company + "'";
        }

        [Fact]
        public void L16_ActionCommits()
        {
            Assert.Equal("成功", _driver.Action("甲公司", false));
            Assert.Contains(Line("甲公司"), Journal());
            Assert.Equal("0,0,False", _driver.State());
        }

        [Fact]
        public void L16_ActionThatThrowsRollsBackAndTheErrorReachesTheCaller()
        {
            Assert.Equal("InvalidOperationException：写入失败", _driver.Action("失败公司", true));
            Assert.DoesNotContain(Line("失败公司"), Journal());
            Assert.Equal("0,0,False", _driver.State());
        }

        [Fact]
        public void L16_CallbackOnSuccessAndFailCallbackOnError()
        {
            Assert.Equal("成功，callback", _driver.ActionWithCallbacks("乙公司", false));
            Assert.Contains(Line("乙公司"), Journal());
            Assert.Equal("成功，failCallback：写入失败", _driver.ActionWithCallbacks("丙公司", true));
            Assert.DoesNotContain(Line("丙公司"), Journal());
            Assert.Equal("0,0,False", _driver.State());
        }

        [Fact]
        public void L16_ActionOfTAndFuncsCommitAndReturn()
        {
            Assert.Equal("成功", _driver.ActionOfT("丁公司"));
            Assert.Equal("3", _driver.Func("戊公司"));
            Assert.Equal("3", _driver.FuncOfT("己公司"));
            // Filters the journal to these three names and expects them in call order.
            Assert.Equal(new[] { Line("丁公司"), Line("戊公司"), Line("己公司") }, Journal().Where(l => l.Contains("丁公司") || l.Contains("戊公司") || l.Contains("己公司")));
            Assert.Equal("0,0,False", _driver.State());

            // Func 失败后不留异常跟踪，下一个事务照常提交
            Assert.Throws<InvalidOperationException>(() => _driver.Func("庚公司", true));
            Assert.Equal("0,0,False", _driver.State());
            Assert.Equal("成功", _driver.Action("辛公司", false));
            Assert.Contains(Line("辛公司"), Journal());
        }

        [Fact]
        public void L16_AFailedOutermostCommitReachesFailCallbackOrTheCaller()
        {
            Assert.Equal("成功，failCallback：InvalidOperationException", _driver.ActionWhoseCommitFails("提交失败一"));
            Assert.Equal("0,0,False", _driver.State());
            Assert.StartsWith("InvalidOperationException：", _driver.FuncWhoseCommitFails("提交失败二"));
            Assert.Equal("0,0,False", _driver.State());
            // Neither company may appear, because both commits fail.
            Assert.DoesNotContain(Journal(), l => l.Contains("提交失败"));
        }

        [Fact]
        public void L16_NestedCallsCommitOnceAtTheOutermost()
        {
            Reader reader = new Reader { Path = _server.Journal };
            string result = _driver.Nested("外层公司", "内层公司", false, reader.Read);
            Assert.StartsWith("成功｜", result);
            // Substring(3) skips "成功｜", leaving the journal text read inside the outer
            // transaction.
            Assert.DoesNotContain("内层公司", result.Substring(3));
            // Each insert is journaled exactly once, after the outer commit.
            Assert.Single(Journal(), Line("外层公司"));
            Assert.Single(Journal(), Line("内层公司"));
            Assert.Equal("0,0,False", _driver.State());

            Assert.StartsWith("InvalidOperationException：内层失败", _driver.Nested("外层二", "内层二", true, reader.Read));
            // An inner failure leaves neither the outer nor the inner insert in the journal.
            Assert.DoesNotContain(Journal(), l => l.Contains("外层二") || l.Contains("内层二"));
            Assert.Equal("0,0,False", _driver.State());
        }
    }
}
