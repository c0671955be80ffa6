// 替身（stand-in）：ZetaLongPaths 的 ZlpFileInfo。真正的库无可用包，
// 这里只实现 AssistantClass 调用到的成员，工作交给 System.IO 完成。
using System.IO;

namespace ZetaLongPaths
{
    /// <summary>
    /// 文件信息（以 System.IO.FileInfo 实现）
    /// </summary>
    public class ZlpFileInfo
    {
        private readonly FileInfo _info;

        /// <summary>
        /// 由路径创建
        /// </summary>
        public ZlpFileInfo(string path)
        {
            _info = new FileInfo(path);
        }

        public bool Exists { get { _info.Refresh(); return _info.Exists; } }

        public string FullName { get { return _info.FullName; } }

        public string Name { get { return _info.Name; } }

        public string DirectoryName { get { return _info.DirectoryName; } }

        public string NameWithoutExtension { get { return Path.GetFileNameWithoutExtension(_info.Name); } }

        public string Extension { get { return _info.Extension; } }

        public void CopyTo(string destinationFilePath, bool overwriteExisting)
        {
            _info.CopyTo(destinationFilePath, overwriteExisting);
        }

        public void MoveTo(string destinationFilePath)
        {
            _info.MoveTo(destinationFilePath);
        }

        public void Delete()
        {
            _info.Delete();
        }
    }
}
