// 替身（stand-in）：ZetaLongPaths 的 ZlpDirectoryInfo。真正的库无可用包，
// 这里只实现 AssistantClass 调用到的成员，工作交给 System.IO 完成。
using System;
using System.IO;
using System.Linq;

namespace ZetaLongPaths
{
    /// <summary>
    /// 文件夹信息（以 System.IO.DirectoryInfo 实现）
    /// </summary>
    public class ZlpDirectoryInfo
    {
        private readonly DirectoryInfo _info;

        /// <summary>
        /// 由路径创建
        /// </summary>
        public ZlpDirectoryInfo(string path)
        {
            _info = new DirectoryInfo(path);
        }

        /// <summary>
        /// 由另一个文件夹信息创建
        /// </summary>
        public ZlpDirectoryInfo(ZlpDirectoryInfo path) : this(path.FullName)
        {
        }

        public bool Exists { get { _info.Refresh(); return _info.Exists; } }

        public string FullName { get { return _info.FullName; } }

        public string Name { get { return _info.Name; } }

        public void Create()
        {
            _info.Create();
        }

        public void Delete(bool recursive)
        {
            _info.Delete(recursive);
        }

        public void MoveTo(string destinationDirectoryPath)
        {
            _info.MoveTo(destinationDirectoryPath);
        }

        public ZlpFileInfo[] GetFiles()
        {
            return _info.GetFiles().Select(f => new ZlpFileInfo(f.FullName)).ToArray();
        }

        public ZlpDirectoryInfo[] GetDirectories()
        {
            return _info.GetDirectories().Select(d => new ZlpDirectoryInfo(d.FullName)).ToArray();
        }
    }
}
