/*
 * Gives each test its own uniquely named folder under the system temp path. The constructor
 * creates it, and Dispose deletes it with everything inside. The indexer only joins paths; Write
 * also creates any missing parent folders first.
 */
using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// 测试自己的临时文件夹，测试结束时删除。
    /// </summary>
    public sealed class Temp : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ac-" + Guid.NewGuid().ToString("N"));

        public Temp()
        {
            Directory.CreateDirectory(Folder);
        }

        /// <summary>临时文件夹中的路径</summary>
        public string this[string relative]
        {
            get { return Path.Combine(Folder, relative); }
        }

        /// <summary>写一个文件（必要时建立其文件夹）并返回其路径</summary>
        public string Write(string relative, string content)
        {
            string path = this[relative];
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
            {
                // The delete is recursive. The Exists check lets Dispose run even if the folder is
                // already gone.
                Directory.Delete(Folder, true);
            }
        }
    }
}
