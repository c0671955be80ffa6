/*
 * Creates an object of type T inside a new application domain that reads Tests.dll.config from the
 * test folder, and returns a proxy to it, so calls on the proxy run under that configuration.
 */
using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// 在新的应用程序域中创建对象，该域以测试的配置文件为应用程序配置。
    /// Mono 的 System.Web 一旦在测试域中用到 HttpUtility 的编码，就把配置系统换成 Web 配置，
    /// 测试宿主中的 Tests.dll.config 就读不到了；读应用程序配置的任务（邮件、事务）因此在自己的域中运行，
    /// 如同一个有自己配置文件的程序。
    /// </summary>
    public static class ConfigDomain
    {
        public static T Create<T>() where T : MarshalByRefObject
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = folder,
                ConfigurationFile = Path.Combine(folder, "Tests.dll.config")
            };
            AppDomain domain = AppDomain.CreateDomain(typeof(T).Name, null, setup);
            // T is loaded from its own assembly in the new domain, and because it derives from
            // MarshalByRefObject, a proxy comes back rather than a copy.
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }
    }
}
