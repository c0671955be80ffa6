/*
 * Runs the AssistantClass web helpers inside real ASP.NET requests hosted in the test process.
 * AspNetHost.Create copies the test directory's DLLs into a Temp site's bin folder and writes a
 * web.config that maps helper.axd to HelperHandler. It then creates the host in a new application
 * domain. Process hands one query to HttpRuntime, waits for the request to end, and returns the
 * body. HelperHandler runs the helper calls named by the job parameter and writes one result per
 * line, which the tests compare by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using AssistantClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 在请求中调用帮助类的处理程序：job 参数选择要做的事，结果逐行写入响应。
    /// </summary>
    public class HelperHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            switch (context.Request.QueryString["job"])
            {
                case "cache":
                    response.Write(CacheHelper.Add("键", "第一个", 10) + "\n");
                    // Adding an existing key is expected to fail and keep the first value, so the
                    // later Get still returns 第一个.
                    response.Write(CacheHelper.Add("键", "第二个", TimeSpan.FromMinutes(5)) + "\n");
                    response.Write(CacheHelper.Add("数", 42, TimeSpan.FromMinutes(5)) + "\n");
                    response.Write(CacheHelper.Get("键") + "\n");
                    response.Write(CacheHelper.Get<int>("数") + "\n");
                    response.Write(CacheHelper.Get<int>("无") + "\n");
                    // Reads two keys at once; the missing one is expected as an empty value,
                    // giving 键=第一个,无=.
                    response.Write(string.Join(",", CacheHelper.Get("键", "无").Select(p => p.Key + "=" + p.Value)) + "\n");
                    response.Write(CacheHelper.Remove("键") + "\n");
                    response.Write((CacheHelper.Get("键") == null) + "\n");
                    break;
                case "set-cookie":
                    CookieHelper.SetCookie("user", "alice");
                    CookieHelper.AppendCookie("theme", "green", new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc));
                    break;
                case "read-cookie":
                    response.Write(CookieHelper.GetCookieValue("user") + "|" + CookieHelper.GetCookieValue("none"));
                    // Clearing is expected to send a user cookie whose expiry lies in a past year,
                    // which the test checks.
                    CookieHelper.ClearCookie("user");
                    CookieHelper.ClearCookie("none");
                    break;
                // Session is available only because the handler implements IRequiresSessionState;
                // without that marker ASP.NET leaves the session null for this handler.
                case "session":
                    SessionHelper.SetSessionValue("购物车", 1, "书");
                    response.Write(SessionHelper.GetSessionValue("购物车", 1) + "\n");
                    response.Write((SessionHelper.GetSessionValue("购物车", 2) == null) + "\n");
                    SessionHelper.RemoveSessionValue("购物车", 1);
                    response.Write((SessionHelper.GetSessionValue("购物车", 1) == null) + "\n");
                    break;
                case "method":
                    // Passing true last is expected to HTML-encode the result, as the next call's
                    // <１> returning &lt;1&gt; shows. Both short names like String and full ones
                    // like System.String are accepted.
                    response.Write(InterfaceHelper.GetMethodResult("AssistantClass.BaseModel.SubstringCount", "{'str':'ababab','subStr':'ab'}", "{'str':'String','subStr':'String'}", true) + "\n");
                    response.Write(InterfaceHelper.GetMethodResult("AssistantClass.TypeConvertHelper.ConversionSBCCaseTODBCCase", "{conversionNumber:'<１>'}", "{conversionNumber:'String'}", true) + "\n");
                    response.Write(InterfaceHelper.GetMethodResult("AssistantClass.BaseModel.SubstringCount", "{'str':'aaa','subStr':'a'}", "{'str':'System.String','subStr':'System.String'}", false) + "\n");
                    // The brackets keep an empty result visible, since Lines drops empty lines.
                    response.Write("[" + InterfaceHelper.GetMethodResult("AssistantClass.TaskHelper.RemoveWaitTask", null, null, false) + "]\n");
                    // An extra JSON parameter is expected to give null, while a missing one,
                    // below, throws with the message 参数长度不匹配！.
                    response.Write((InterfaceHelper.GetMethodResult("AssistantClass.BaseModel.SubstringCount", "{'str':'a','subStr':'b','x':'c'}", "{'str':'String','subStr':'String'}", true) == null) + "\n");
                    try
                    {
                        InterfaceHelper.GetMethodResult("AssistantClass.BaseModel.SubstringCount", "{'str':'a'}", "{'str':'String','subStr':'String'}", false);
                    }
                    catch (Exception ex)
                    {
                        response.Write(ex.Message + "\n");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 测试自己的 ASP.NET 宿主：在应用程序域中以 HttpRuntime 处理一个请求，带入 Cookie 请求头，取出 Set-Cookie。
    /// </summary>
    public class AspNetHost : MarshalByRefObject
    {
        /// <summary>
        /// Adds a Cookie request header and records each Set-Cookie response header, which Process
        /// hands back after the request ends.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            private readonly string _cookie;
            private readonly ManualResetEvent _done;
            public readonly List<string> SetCookies = new List<string>();

            /// <summary>
            /// helper.axd is the path that the generated web.config maps to HelperHandler; query is
            /// the raw query string, such as job=cache.
            /// </summary>
            public Request(string query, string cookie, TextWriter output, ManualResetEvent done) : base("helper.axd", query, output)
            {
                _cookie = cookie;
                _done = done;
            }

            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderCookie ? _cookie : base.GetKnownRequestHeader(index);
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderSetCookie) SetCookies.Add(value);
                base.SendKnownResponseHeader(index, value);
            }

            /// <summary>
            /// Set-Cookie can arrive through either override, so both collect it, and here the name
            /// is matched without regard to case.
            /// </summary>
            public override void SendUnknownResponseHeader(string name, string value)
            {
                if (string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase)) SetCookies.Add(value);
                base.SendUnknownResponseHeader(name, value);
            }

            /// <summary>
            /// HttpRuntime.ProcessRequest can return before the request finishes, so Process waits
            /// for this signal before reading the output and cookies.
            /// </summary>
            public override void EndOfRequest()
            {
                base.EndOfRequest();
                _done.Set();
            }
        }

        /// <summary>处理一个请求，返回响应正文；setCookies 为响应的 Set-Cookie 头</summary>
        public string Process(string query, string cookie, out string[] setCookies)
        {
            StringWriter output = new StringWriter();
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Request request = new Request(query, cookie, output, done);
                HttpRuntime.ProcessRequest(request);
                done.WaitOne(TimeSpan.FromSeconds(30));
                setCookies = request.SetCookies.ToArray();
            }
            return output.ToString();
        }

        /// <summary>建立应用程序文件夹（bin 中放入测试的程序集与 web.config）并创建宿主</summary>
        public static AspNetHost Create(Temp site)
        {
            // The new application domain loads assemblies from the site's bin folder, so every DLL
            // beside the tests is copied there; File.Copy throws if one already exists.
            Directory.CreateDirectory(site["bin"]);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(site["bin"], Path.GetFileName(file)));
            }
            File.WriteAllText(site["web.config"],
                "<configuration><system.web><httpHandlers><add verb=\"*\" path=\"helper.axd\" type=\"Tests.HelperHandler, Tests\" /></httpHandlers></system.web></configuration>");
            // AspNetHost derives from MarshalByRefObject, so the returned value is a proxy and
            // Process runs inside the new domain rooted at the site folder.
            return (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", site.Folder);
        }
    }

    /// <summary>
    /// L17 缓存、L18 Cookie 与 Session、L19 接口方法：都在真实的 ASP.NET 请求中调用。
    /// </summary>
    public class AspNetTests : IClassFixture<AspNetTests.Site>
    {
        /// <summary>
        /// xUnit builds one Site for all tests in this class and disposes it after them, so every
        /// test shares one application domain.
        /// </summary>
        public sealed class Site : IDisposable
        {
            public readonly Temp Folder = new Temp();
            public readonly AspNetHost Host;

            public Site()
            {
                Host = AspNetHost.Create(Folder);
            }

            public void Dispose()
            {
                Folder.Dispose();
            }
        }

        private readonly AspNetHost _host;

        public AspNetTests(Site site)
        {
            _host = site.Host;
        }

        /// <summary>
        /// Splits on newline and drops empty entries, so the newline after the last result adds no
        /// element.
        /// </summary>
        private string[] Lines(string job, string cookie = null)
        {
            string[] setCookies;
            return _host.Process("job=" + job, cookie, out setCookies).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void L17_CacheAddGetAndRemove()
        {
            Assert.Equal(new[] { "True", "False", "True", "第一个", "42", "0", "键=第一个,无=", "第一个", "True" }, Lines("cache"));
        }

        [Fact]
        public void L18_CookiesReachTheResponseAndAreReadFromTheRequest()
        {
            string[] setCookies;
            _host.Process("job=set-cookie", null, out setCookies);
            Assert.Contains(setCookies, c => c.StartsWith("user=alice"));
            Assert.Contains(setCookies, c => c.StartsWith("theme=green") && c.Contains("2030"));

            Assert.Equal("alice|", _host.Process("job=read-cookie", "user=alice", out setCookies));
            string cleared = setCookies.Single(c => c.StartsWith("user="));
            // The first four-digit run in the cleared cookie's header is taken as its expiry year,
            // which must be earlier than this year for the cookie to count as removed.
            int year = int.Parse(System.Text.RegularExpressions.Regex.Match(cleared, @"\d{4}").Value);
            Assert.True(year < DateTime.Now.Year);
        }

        [Fact]
        public void L18_SessionValues()
        {
            Assert.Equal(new[] { "书", "True", "True" }, Lines("session"));
        }

        [Fact]
        public void L19_GetMethodResultInvokesByJsonAndEncodesTheResult()
        {
            Assert.Equal(new[] { "3", "&lt;1&gt;", "3", "[]", "True", "参数长度不匹配！" }, Lines("method"));
        }
    }
}
