/*
 * Gathers static file-system helpers. Many of them use ZetaLongPaths ZlpFileInfo and
 * ZlpDirectoryInfo so long paths work, while some use System.IO directly. Many path operations
 * wrap one library call in try/catch and report success as a bool, dropping the exception. The
 * recursive walkers handle one folder level per call and then call themselves for each subfolder.
 * The class also holds BinaryFormatter round trips that deep copying relies on, a file-name
 * splitter, drive-letter and relative-path helpers, text writers, and QR-code helpers that pass
 * their arguments to QrCodeHelper.
 */
namespace AssistantClass
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.MemoryMappedFiles;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using ZetaLongPaths;

    public class IOHelper
    {
        /// <summary>
        /// 获取短路径名
        /// </summary>
        /// <param name="name">原始文件名</param>
        /// <returns></returns>
        public static string GetShortPath(string name)
        {
            // The first GetShortPathName call passes a null buffer and size 0 to ask for the
            // buffer length it needs. A result of 0 means the call failed, and the original name
            // is returned unchanged.
            string path = string.Empty;
            int len = 0;
            len = NativeAPI.GetShortPathName(name, null, 0);
            if (len == 0)
                path = name;
            else
            {
                StringBuilder s = new StringBuilder(len);
                // The second call fills a buffer sized from the length returned by the first call.
                len = NativeAPI.GetShortPathName(name, s, len);
                if (len == 0)
                    path = name;

                path = s.ToString();
            }
            return path;
        }

        /// <summary>
        /// 获取系统缓存目录  
        /// </summary>
        /// <returns>系统缓存目录</returns>
        public static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// 获取随机文件名
        /// </summary>
        /// <returns></returns>
        public static string GetRandomFileName()
        {
            return Path.GetRandomFileName();
        }

        /// <summary>
        /// 系统将自动在文件名后加(序号)
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public static string GetFileNameExt(string fullName)
        {
            return GetFileNameExt(new ZlpFileInfo(fullName));
        }

        /// <summary>
        /// 系统将自动在文件名后加(序号)
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetFileNameExt(ZlpFileInfo file)
        {
            // Tries the file first, then name(1), name(2) and so on, until a name does not exist
            // yet. Each candidate is built from the original file's folder, base name and
            // extension, so suffixes never stack.
            string fileName = string.Empty;
            ZlpFileInfo tFile = file;

            int i = 1;

            bool isBreak = true;
            // Example: with a.txt and a(1).txt present, the loop checks a.txt, a(1).txt and then
            // a(2).txt, and returns dir\a(2).txt. If the file itself does not exist, its own full
            // name is returned.
            while (isBreak)
            {
                if (tFile.Exists)
                {
                    fileName = file.DirectoryName + "\\" + file.NameWithoutExtension + "(" + (i++) + ")" + file.Extension;
                    tFile = new ZlpFileInfo(fileName);
                }
                else
                {
                    fileName = tFile.FullName;
                    isBreak = false;
                }
            }

            return fileName;
        }

        public static string GetRandomTempFilePath(string extension = "")
        {
            // Path.GetRandomFileName gives an 8.3-style name, and its dot is removed here, so the
            // caller's extension must bring its own dot, such as ".tmp". GetTempPath already ends
            // with a separator, so no backslash is added.
            return GetTempPath() + GetRandomFileName().Replace(".", "") + extension;
        }



        /// <summary>
        /// Copies fileCopy to fileCopyTo by memory-mapping the source and reading it through
        /// successive views of at most 200 MB. Each view is written into a FileStream that creates
        /// or truncates the target, and the elapsed time is printed to the console.
        /// </summary>
        void CopyFile(string fileCopy, string fileCopyTo)
        {
            DateTime beginTime = DateTime.Now;
            //读取偏移量
            long offset = 0;
            //每次接受大小,2百兆
            long viewSize = 200 * 1024 * 1024;
            // One buffer of the full view size is allocated whatever the file's length.
            byte[] bytes = new byte[viewSize];
            FileStream stream = new FileStream(fileCopyTo, FileMode.Create, FileAccess.Write);

            //获取文件的大小
            long fileSize = new FileInfo(fileCopy).Length;
            //打开文件
            using (MemoryMappedFile mmf = MemoryMappedFile.CreateFromFile(fileCopy, FileMode.Open, beginTime.ToString()))
            {
                int count = bytes.Length;
                while (offset < fileSize)
                {
                    try
                    {
                        //持续读取,使用文件流读取部分需要读取的文件
                        long num = ((fileSize - offset) > viewSize) ? viewSize : (fileSize - offset);
                        // The last view covers only what remains. For example, a 500 MB file is
                        // read as 200, 200 and 100 MB.
                        MemoryMappedViewStream fileStream = mmf.CreateViewStream(offset, num);

                        count = fileStream.Read(bytes, 0, bytes.Length);
                        stream.Write(bytes, 0, count);
                        // The offset advances by the bytes actually read, so the next view starts
                        // exactly where this read ended.
                        offset += count;
                        fileStream.Dispose();
                    }
                    catch
                    {
                        // The target stream is closed before the exception is rethrown to the
                        // caller.
                        stream.Close();
                        throw;
                    }
                }
            }
            stream.Close();

            Console.WriteLine("读取耗时{0}毫秒", DateTime.Now.Subtract(beginTime).TotalMilliseconds);
        }

        /// <summary>
        /// Does the same copy through Win32 calls. It opens both files as raw handles, creates a
        /// read mapping of the source, and copies it in views of 1000 allocation-granularity units.
        /// Each view is written through a FileStream over the target handle.
        /// </summary>
        void CopyFileX(string fileCopy, string fileCopyTo)
        {
            DateTime beginTime = DateTime.Now;
            StringBuilder str = new StringBuilder();

            //打开文件
            IntPtr hFile = NativeAPI.CreateFile(fileCopy, 0x40000000 | 0x00120089, FileShare.Read, IntPtr.Zero, FileMode.Open, 0x00000080 | 0x08000000, IntPtr.Zero);
            // The target handle is wrapped in a FileStream with ownsHandle false, so closing the
            // stream at the end does not close the handle itself.
            IntPtr hCopyFile = NativeAPI.CreateFile(fileCopyTo, 0x40000000, FileShare.Write, IntPtr.Zero, FileMode.Create, 0x00000080 | 0x08000000, IntPtr.Zero);
            FileStream fileStream = new FileStream(hCopyFile, FileAccess.Write, false);

            // CreateFile returns -1 on failure. In that case nothing is copied and only the target
            // stream is closed.
            if (hFile != new IntPtr(-1))
            {
                //创建文件读取映射
                IntPtr hMapread = NativeAPI.CreateFileMapping(hFile, IntPtr.Zero, 0x04, 0, 0, "~MappingTemp");
                if (hMapread != IntPtr.Zero)
                {
                    NativeAPI.SYSTEM_INFO sInfo = new NativeAPI.SYSTEM_INFO();
                    // MapViewOfFile offsets must be multiples of dwAllocationGranularity, which is
                    // why each chunk is a multiple of it. Every view then starts on a valid
                    // offset.
                    NativeAPI.GetSystemInfo(ref sInfo);
                    //块大小
                    uint dwgran = sInfo.dwAllocationGranularity;
                    //文件大小
                    uint dwHiSize = 0;
                    // GetFileSize returns the low 32 bits of the size and writes the high 32 bits
                    // into dwHiSize. The two are then combined, so high 1 and low 0 gives 4 GiB.
                    uint dwLoFileSize = NativeAPI.GetFileSize(hFile, ref dwHiSize);
                    //总大小
                    ulong fileSize = ((ulong)dwHiSize << 32) | dwLoFileSize;
                    // The source handle can be closed once the mapping exists, because the mapping
                    // object holds its own reference to the file.
                    NativeAPI.CloseHandle(hFile);
                    ulong dwSizelo = 0;
                    //每次读取的块大小，可以调整，  
                    uint dwBytes = 1000 * dwgran;
                    // A file smaller than one chunk is mapped in a single view of its exact size.
                    if (fileSize < 1000 * dwgran)
                        dwBytes = (uint)fileSize;
                    int count = 1;
                    while (fileSize != 0)
                    {
                        try
                        {
                            //最后一块只映射剩余的大小
                            if (fileSize < dwBytes) dwBytes = (uint)fileSize;
                            // The 64-bit read position is split into the high and low 32-bit
                            // halves that MapViewOfFile takes.
                            IntPtr pMap = NativeAPI.MapViewOfFile(hMapread, 0x0002 | 0x0004 | 0x0001, (uint)(dwSizelo >> 32), (uint)(dwSizelo & 0xffffffff), dwBytes);
                            byte[] by = new byte[dwBytes];
                            Marshal.Copy(pMap, by, 0, (int)dwBytes);
                            fileStream.Write(by, 0, by.Length);
                            //解除文件映射
                            NativeAPI.UnmapViewOfFile(pMap);
                            //更新当前读取位置
                            dwSizelo += dwBytes;
                            // The loop ends when no bytes remain. Each pass maps at most dwBytes,
                            // and the last pass is shrunk to the remainder.
                            fileSize -= dwBytes;
                            Console.WriteLine("第{0}次读取", count);
                            count++;
                        }
                        catch (Exception ex)
                        { Console.WriteLine(ex.Message); }
                    }
                    //关闭内存映射文件对象句柄
                    NativeAPI.CloseHandle(hMapread);
                }
            }
            fileStream.Close();
            Console.WriteLine("读取耗时{0}毫秒", DateTime.Now.Subtract(beginTime).TotalMilliseconds);
        }

        #region ZlpFileInfo

        /// <summary>
        /// 创建文件实例
        /// To create file instance.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static ZlpFileInfo CreateFileInfo(string filePath)
        {
            return new ZlpFileInfo(filePath);
        }

        #endregion

        #region ZlpDirectoryInfo

        /// <summary>
        /// 创建文件夹实例
        /// To create directory instance.
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static ZlpDirectoryInfo CreateDirectoryInfo(string directoryPath)
        {
            return new ZlpDirectoryInfo(directoryPath);
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsFileExists(string filePath)
        {
            // Builds a ZlpFileInfo for the path and reports whether that file exists.
            return CreateFileInfo(filePath).Exists;
        }

        /// <summary>
        /// 判断目录是否存在
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static bool IsDirectoryExists(string directoryPath)
        {
            return CreateDirectoryInfo(directoryPath).Exists;
        }

        ///<summary>
        ///通过指定路径删除文件夹
        ///</summary>
        ///<param name="directoryPath">文件夹路径</param>
        ///<returns></returns>
        public static bool DeteleFolderByPathStr(string directoryPath)
        {
            // Returns true when the folder was deleted and also when it did not exist. Returns
            // false only if parsing or deleting throws.
            bool bResult = false;
            try
            {
                string localPath = new Uri(directoryPath).AbsolutePath;
                localPath = Uri.UnescapeDataString(localPath);
                ZlpDirectoryInfo directory = new ZlpDirectoryInfo(localPath);
                if (directory.Exists)
                {
                    // true removes the folder together with all of its files and subfolders.
                    directory.Delete(true);
                }

                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        ///<summary>
        ///通过指定路径删除文件
        ///</summary>
        ///<param name="filePath">文件路径</param>
        ///<returns></returns>
        public static bool DeteleFileByPathStr(string filePath)
        {
            bool bResult = false;
            try
            {
                // Uses the same Uri round trip as the folder version, and a file that does not
                // exist still counts as success.
                string localPath = new Uri(filePath).AbsolutePath;
                localPath = Uri.UnescapeDataString(localPath);
                ZlpFileInfo fileInfo = new ZlpFileInfo(localPath);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// 修改文件名称
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        /// <returns></returns>
        public static bool UpdateFileName(string sourceFile, string destFile)
        {
            try
            {
                ZlpFileInfo file = new ZlpFileInfo(sourceFile);
                // Returns false when the source file is missing or the move throws. The rename is
                // a move, so destFile may also be in another folder.
                if (file.Exists)
                {
                    file.MoveTo(destFile);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        ///<summary>
        ///通过文件夹路径获取文件列表
        ///</summary>
        ///<param name="directoryPath">文件夹路径</param>
        ///<returns></returns>
        public static ZlpFileInfo[] GetFilesByFolderPath(string directoryPath)
        {
            ZlpFileInfo[] resArr = new ZlpFileInfo[0];
            ZlpDirectoryInfo directory = new ZlpDirectoryInfo(directoryPath);
            // A missing folder gives an empty array instead of an exception. Only files directly
            // in the folder are listed, not those in subfolders.
            if (directory.Exists)
            {
                resArr = directory.GetFiles();
            }
            return resArr;
        }

        ///<summary>
        ///通过文件夹路径获取文件夹列表
        ///</summary>
        ///<param name="directoryPath">文件夹路径</param>
        ///<returns></returns>
        public static ZlpDirectoryInfo[] GetDirByFolderPath(string directoryPath)
        {
            ZlpDirectoryInfo[] resArr = new ZlpDirectoryInfo[0];
            ZlpDirectoryInfo directory = new ZlpDirectoryInfo(directoryPath);
            // Only immediate subfolders are returned; a missing folder gives an empty array.
            if (directory.Exists)
            {
                resArr = directory.GetDirectories();
            }
            return resArr;
        }

        ///<summary>
        ///通过文件路径获取文件名
        ///</summary>
        ///<param name="filePath">文件路径</param>
        ///<returns></returns>
        public static string GetFileName(string filePath)
        {
            ZlpFileInfo localFileInfo = new ZlpFileInfo(filePath);
            return localFileInfo.Name;
        }

        ///<summary>
        ///通过文件夹路径获取文件夹名称
        ///</summary>
        ///<param name="directoryPath">文件夹路径</param>
        ///<returns></returns>
        public static string GetDirectoryName(string directoryPath)
        {
            ZlpDirectoryInfo localDirectory = new ZlpDirectoryInfo(directoryPath);
            return localDirectory.Name;
        }

        #region 文件操作
        ///<summary>
        ///获取文件夹内文件
        ///</summary>
        ///<param name="dir">文件夹信息</param>
        public static List<ZlpFileInfo> GetFiles(ZlpDirectoryInfo dir)
        {
            // Walks depth-first, so each folder's own files come before the files of its
            // subfolders. A null or missing folder gives an empty list.
            List<ZlpFileInfo> fileInfos = new List<ZlpFileInfo>();
            if (dir != null && dir.Exists)
            {
                ZlpFileInfo[] files = dir.GetFiles();
                foreach (var file in files)
                {
                    fileInfos.Add(file);
                }

                ZlpDirectoryInfo[] dirs = dir.GetDirectories();
                foreach (var dirInfo in dirs)
                {
                    fileInfos.AddRange(GetFiles(dirInfo));
                }
            }

            return fileInfos;
        }

        /// <summary>
        /// 获取相对路径
        /// </summary>
        /// <param name="rootFolder">根节点路径</param>
        /// <param name="fileFullName">文件全路径</param>
        /// <returns>返回相对路径</returns>
        public static string GetRelativePath(string rootFolder, string fileFullName)
        {
            // The long-path prefix is removed from both paths so that Uri parses them as ordinary
            // file paths.
            rootFolder = rootFolder.Replace(@"\\?\", "");
            fileFullName = fileFullName.Replace(@"\\?\", "");

            // The root needs a trailing backslash to be treated as a folder. For example, C:\root\
            // with C:\root\sub\a.txt gives sub/a.txt, but C:\root gives root/sub/a.txt. Separators
            // come back as forward slashes.
            Uri root = new Uri(rootFolder);
            Uri file = new Uri(fileFullName);

            //返回 IRI相对于提供的基URI的相对 URI 
            Uri relativeUri = root.MakeRelativeUri(file);

            //取消转义 URI
            string relative = Uri.UnescapeDataString(relativeUri.ToString());
            return relative;
        }

        /// <summary>
        /// to clear directory.
        /// 清空文件夹
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="autoCreate"></param>
        /// <returns></returns>
        public static bool ClearDirectory(string directory, bool autoCreate = true)
        {
            bool result = false;

            try
            {
                ZlpDirectoryInfo info = new ZlpDirectoryInfo(directory);
                // Clears the folder by deleting it with all its contents and creating it again. A
                // missing folder is created only when autoCreate is true; otherwise nothing
                // happens and the result is still true.
                if (info.Exists)
                {
                    info.Delete(true);
                    info.Create();
                }
                else if (autoCreate) info.Create();

                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// to copy directory and files.
        /// 复制文件夹和文件
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="targetFolder"></param>
        /// <param name="errorMessage"></param>
        /// <param name="copyFile"></param>
        /// <returns></returns>
        public static bool CopyDirectory(string sourceFolder, string targetFolder, ref string errorMessage, bool copyFile = true)
        {
            // errorMessage is reset on every call, including the recursive ones. After a failure
            // it holds the message from the level where the exception occurred.
            errorMessage = string.Empty;

            ZlpDirectoryInfo dirInfo = new ZlpDirectoryInfo(sourceFolder);
            ZlpDirectoryInfo tInfo = new ZlpDirectoryInfo(targetFolder);
            // The target is created outside the try block, so a failure here throws to the caller
            // instead of returning false.
            if (!tInfo.Exists)
            {
                tInfo.Create();
            }

            try
            {
                //允许复制文件
                ZlpFileInfo[] files = dirInfo.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    // With copyFile false, no files are copied at any level and only the folder
                    // tree is recreated.
                    if (!copyFile)
                    {
                        break;
                    }

                    // Each source path goes through the same Uri and unescape round trip as the
                    // delete helpers before it is copied.
                    Uri sourceFile = new Uri(files[i].FullName);
                    string localPath = sourceFile.AbsolutePath;
                    localPath = Uri.UnescapeDataString(localPath);
                    ZlpFileInfo fileInfo = new ZlpFileInfo(localPath);
                    // An existing target file with the same name is overwritten.
                    fileInfo.CopyTo(targetFolder + "\\" + files[i].Name, true);
                }

                ZlpDirectoryInfo[] dirs = dirInfo.GetDirectories();
                for (int j = 0; j < dirs.Length; j++)
                {
                    string folderName = dirs[j].Name;
                    // Subfolders are recursed by name under both roots. The first subfolder that
                    // fails makes the whole copy return false, and later folders are not copied.
                    if (!CopyDirectory(sourceFolder + "\\" + folderName, targetFolder + "\\" + folderName, ref errorMessage, copyFile))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// to copy directory and files.
        /// 复制文件夹和文件
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="targetFolder"></param>
        /// <param name="copyFile"></param>
        /// <returns></returns>
        public static bool CopyDirectory(string sourceFolder, string targetFolder, bool copyFile = true)
        {
            // Same copy for callers that don't need the error text, which is simply thrown away.
            string errorMessage = null;
            return CopyDirectory(sourceFolder, targetFolder, ref errorMessage, copyFile);
        }

        /// <summary>
        /// to copy file.
        /// 复制文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="overwriteExisting"></param>
        /// <returns></returns>
        public static bool CopyFile(string filePath, string targetPath, bool overwriteExisting = true)
        {
            return CopyFile(CreateFileInfo(filePath), targetPath, overwriteExisting);
        }

        /// <summary>
        /// to copy file.
        /// 复制文件
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="targetPath"></param>
        /// <param name="overwriteExisting"></param>
        /// <returns></returns>
        public static bool CopyFile(ZlpFileInfo fileInfo, string targetPath, bool overwriteExisting = true)
        {
            // Any exception, such as a missing source, or an existing target when
            // overwriteExisting is false, gives false.
            bool result = false;
            try
            {
                fileInfo.CopyTo(targetPath, overwriteExisting);

                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// to move file from origin to target.
        /// 从原始位置移动文件位置
        /// </summary>
        /// <param name="originalFile"></param>
        /// <param name="targetFile"></param>
        /// <returns></returns>
        public static bool MoveFileTo(string originalFile, string targetFile)
        {
            bool result = false;
            try
            {
                ZlpFileInfo file = new ZlpFileInfo(originalFile);
                // Unlike UpdateFileName, there is no existence check first; a missing source file
                // shows up as an exception and so as false.
                file.MoveTo(targetFile);

                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// to move directory from origin to target.
        /// 从原始位置移动文件夹位置
        /// </summary>
        /// <param name="originalDirectory"></param>
        /// <param name="targetDirectory"></param>
        /// <returns></returns>
        public static bool MoveDirectoryTo(string originalDirectory, string targetDirectory)
        {
            bool result = false;
            try
            {
                ZlpDirectoryInfo directory = new ZlpDirectoryInfo(originalDirectory);
                // The whole folder with its contents moves to targetDirectory. Any exception gives
                // false.
                directory.MoveTo(targetDirectory);

                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Renaming is done as a move of the whole folder to targetDirectory.
        /// </summary>
        public static bool RenameDirectory(DirectoryInfo originalDirectory, string targetDirectory)
        {
            return MoveDirectoryTo(originalDirectory.FullName, targetDirectory);
        }

        public static bool RenameDirectory(string originalDirectory, string targetDirectory)
        {
            return MoveDirectoryTo(originalDirectory, targetDirectory);
        }

        public static bool RenameDirectory(ZlpDirectoryInfo originalDirectory, string targetDirectory)
        {
            return MoveDirectoryTo(originalDirectory.FullName, targetDirectory);
        }

        ///<summary>
        ///创建文件夹
        ///</summary>
        ///<param name="fullPath">文件夹全路径</param>
        public static bool CreateDirectory(string fullPath)
        {
            try
            {
                ZlpDirectoryInfo directory = new ZlpDirectoryInfo(fullPath);
                // An existing folder counts as success. Only an exception gives false.
                if (!directory.Exists)
                    directory.Create();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        ///<summary>
        ///指定文件定位
        ///</summary>
        ///<param name="fileOrFolderPath">文件绝对路径</param>
        public static void OpenAndSelect(string fileOrFolderPath)
        {
            // "/select," makes Explorer open the parent folder with the item highlighted. The path
            // is quoted so that spaces in it survive.
            Process.Start("Explorer.exe", @"/select," + '"' + fileOrFolderPath + '"');
        }
        #endregion

        #region 文件夹操作

        public static void RemoveEmptyDirectory(string directory, bool containFolder = false)
        {
            // Goes through DirectoryInfo only to reach the overload that works on
            // ZlpDirectoryInfo.
            RemoveEmptyDirectory(new DirectoryInfo(directory), containFolder);
        }

        /// <summary>
        /// Works post-order: each subfolder is cleaned before it is tested, so a folder left empty
        /// once its children are gone is removed in the same pass. The folder passed in is never
        /// deleted, only folders below it.
        /// </summary>
        public static void RemoveEmptyDirectory(ZlpDirectoryInfo directory, bool containFolder = false)
        {
            ZlpDirectoryInfo[] dirs = directory.GetDirectories();

            foreach (ZlpDirectoryInfo dir in dirs)
            {
                RemoveEmptyDirectory(dir, containFolder);

                if (IsEmptyDirectory(dir, containFolder))
                {
                    // Delete(false) removes only a folder that is truly empty. Any empty
                    // subfolders have already been removed by the recursive call above.
                    dir.Delete(false);
                }
            }
        }

        public static void RemoveEmptyDirectory(DirectoryInfo directory, bool containFolder = false)
        {
            RemoveEmptyDirectory(new ZlpDirectoryInfo(directory.FullName), containFolder);
        }

        /// <summary>
        /// With containFolder false, a folder counts as empty when no file exists anywhere beneath
        /// it, so a\b\c without files is empty. With containFolder true, any subfolder at all makes
        /// it non-empty.
        /// </summary>
        public static bool IsEmptyDirectory(ZlpDirectoryInfo directory, bool containFolder = false)
        {
            bool isEmpty = true;

            if (directory.GetFiles().Length == 0)
            {
                ZlpDirectoryInfo subDir = new ZlpDirectoryInfo(directory.FullName);
                ZlpDirectoryInfo[] subFolders = subDir.GetDirectories();

                if (subFolders.Length == 0)
                    isEmpty =  true;

                else if (containFolder) //如果有文件夹，也要做为非空文件夹
                {
                    isEmpty = false;
                }
                else
                {
                    foreach (ZlpDirectoryInfo folder in subFolders)
                    {
                        // Stops at the first subfolder that holds a file somewhere below it.
                        if (!IsEmptyDirectory(folder, containFolder))
                        {
                            isEmpty = false;
                            break;
                        }
                    }
                }
            }
            else
                isEmpty = false;

            return isEmpty;
        }

        #endregion
        #endregion


        #region 文件名解析

        /// <summary>
        /// Splits a file name into two parts and returns them as arr[0] and arr[1]. If the name
        /// contains a dot, arr[0] runs up to and including the leading characters of the last dot
        /// segment that pass BaseModel.IsOnlyNumber. Otherwise, if it contains a dash, arr[0] is
        /// the leading dash segments up to the first one longer than one character that fails
        /// IsOnlyNumber. Otherwise arr[0] is empty and arr[1] is the whole name.
        /// </summary>
        public static string[] AnalysisFileName(string fileName)
        {
            string[] arr = new string[2];
            if (fileName.Contains("."))
            {
                string[] protem = fileName.Split('.');
                string proStr = protem[protem.Length - 1];
                string p1 = "";//文件名称
                string p2 = "";//图纸编号
                // Stops at the first character of the last segment that fails IsOnlyNumber. For
                // example, for a.b.12x, if IsOnlyNumber accepts 1 and 2 but not x, the result is
                // ["a.b.12", "x"].
                for (int j = 0; j < proStr.Length; j++)
                {
                    if (!BaseModel.IsOnlyNumber(proStr[j].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        p2 = p2 + proStr[j].ToString();
                    }
                }

                for (int i = 0; i < protem.Length - 1; i++)
                {
                    p1 = p1 + protem[i] + ".";
                }
                arr[0] = p1 + p2;
                // arr[1] is what follows arr[0] in the original name. It is empty when the whole
                // last segment passes.
                arr[1] = fileName.Substring(arr[0].Length);
            }
            else if (fileName.Contains("-"))
            {
                string[] protem = fileName.Split('-');

                string tem = "";
                for (int i = 0; i < protem.Length; i++)
                {
                    // Segments of one character are kept even if they fail the check. For example,
                    // "A-01-plan", with "01" passing and "plan" failing, gives tem "A-01-".
                    if (protem[i].Length > 1 && !BaseModel.IsOnlyNumber(protem[i]))
                    {
                        break;
                    }
                    else
                    {
                        tem = tem + protem[i] + "-";
                    }

                }

                if (string.IsNullOrEmpty(tem))
                    arr[0] = "";
                else
                    arr[0] = tem.Substring(0, tem.Length - 1);
                // If every segment is kept, tem is one character longer than the name because of
                // its trailing dash. Math.Min keeps Substring in range, and arr[1] is then empty.
                arr[1] = fileName.Substring(Math.Min(tem.Length, fileName.Length));

            }
            else
            {
                arr[0] = string.Empty;
                arr[1] = fileName;
            }
            return arr;

        }
        #endregion

        #region 序列化

        public static MemoryStream Serialize(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, obj);
            // The position is rewound so the returned stream can be read, or deserialized, from
            // its start.
            ms.Position = 0;
            return ms;
        }
        public static byte[] SerializeToBytes(object obj)
        {
            // ToArray copies the whole content regardless of the stream's position.
            return Serialize(obj).ToArray();
        }
        public static string SerializeToString(Object obj)
        {
            // ISO-8859-1 maps each byte from 0 to 255 to one character and back. The string
            // therefore round-trips through Deserialize<T>(string) without losing bytes.
            return Encoding.GetEncoding("ISO-8859-1").GetString(SerializeToBytes(obj));
        }
        public static string SerializeToBase64String(object obj)
        {
            return Convert.ToBase64String(SerializeToBytes(obj));
        }
        public static T Deserialize<T>(Stream memoryStream) where T : class
        {
            BinaryFormatter formatter = new BinaryFormatter();
            Object obj = formatter.Deserialize(memoryStream);
            // `as T` gives null, instead of throwing, when the stored object is not a T.
            return obj as T;
        }
        public static T Deserialize<T>(byte[] arr) where T : class
        {
            return Deserialize<T>(new MemoryStream(arr));
        }
        public static T Deserialize<T>(string value) where T : class
        {
            // Reverses SerializeToString using the same single-byte encoding.
            return Deserialize<T>(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
        }
        public static T DeserializeFromBase64String<T>(string value) where T : class
        {
            return Deserialize<T>(Convert.FromBase64String(value));
        }

        public static object Deserialize(Stream memoryStream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            object obj = formatter.Deserialize(memoryStream);
            return obj;
        }

        /// <summary>
        /// Deep-copies by serializing into memory and reading the object back. BinaryFormatter
        /// requires every type in the object graph to be marked [Serializable].
        /// </summary>
        public static object DeepCopy(object model)
        {
            MemoryStream ms = Serialize(model);
            return Deserialize(ms);
        }

        #endregion

        /// <summary>
        /// 获取盘符
        /// </summary>
        /// <param name="dir">文件夹</param>
        /// <returns>盘符</returns>
        public static string GetLetter(ZlpDirectoryInfo dir)
        {
            return GetLetter(dir.FullName);
        }
        /// <summary>
        /// 获取盘符
        /// </summary>
        /// <param name="file">文件</param>
        /// <returns>盘符</returns>
        public static string GetLetter(ZlpFileInfo file)
        {
            return GetLetter(file.FullName);
        }

        public static string GetLetter(string fullName)
        {
            string res = "";
            if (!string.IsNullOrEmpty(fullName))
            {
                fullName = fullName.Replace(@"\\?\", "");
                // Takes the first character after removing any long-path prefix. For example,
                // \\?\D:\x gives "D", a UNC path gives a backslash, and null or empty input gives
                // "".
                res = fullName.Substring(0, 1);
            }

            return res;
        }

        ///<summary>获取所有子文件夹及文件路径最后写入时间</summary>
        ///<returns>散列表(文件绝对路径，最后写入时间)</returns>
        public static Hashtable GetAllFies(string dir)//有文件夹和文件
        {
            // Keys are full file paths and values their LastWriteTime. The top folder's files are
            // added first, then each subfolder's files recursively. A missing folder throws
            // FileNotFoundException.
            Hashtable filesList = new Hashtable();

            DirectoryInfo fileDire = new DirectoryInfo(dir);
            if (!fileDire.Exists)
            {
                throw new FileNotFoundException("目录:" + fileDire.FullName + "没有找到!");
            }
            #region 获取父目录的所有文件

            GetAllDirFiles(fileDire, filesList);

            #endregion

            #region 获取所有的子文件和子目录的文件
            DirectoryInfo[] allDir = fileDire.GetDirectories();
            GetAllDirsFiles(allDir, filesList);

            #endregion
            return filesList;
        }

        /// <summary>
        /// 获取文件夹内所有文件
        /// </summary>
        /// <param name="dir">父级文件夹</param>
        /// <param name="filesList">子文件散列表</param>
        public static void GetAllDirFiles(DirectoryInfo dir, Hashtable filesList)
        {
            foreach (FileInfo file in dir.GetFiles("*.*"))
            {
                // Hashtable.Add throws ArgumentException on a duplicate key, so a table that
                // already holds one of these paths makes the call throw.
                filesList.Add(file.FullName, file.LastWriteTime);
            }
        }
        /// <summary>
        /// 递归获取文件
        /// </summary>
        /// <param name="dirs">文件夹散列表</param>
        /// <param name="filesList">文件散列表</param>
        public static void GetAllDirsFiles(IEnumerable<DirectoryInfo> dirs, Hashtable filesList)
        {
            foreach (DirectoryInfo dir in dirs)
            {
                foreach (FileInfo file in dir.GetFiles("*.*"))
                {
                    filesList.Add(file.FullName, file.LastWriteTime);
                }
                // Recurses into each subfolder right after adding its files, so the table is
                // filled depth-first.
                GetAllDirsFiles(dir.GetDirectories(), filesList);
            }
        }

        ///
        ///文件夹及文件的复制/移动
        ///

        ///<summary>
        ///文件夹复制
        ///</summary>
        public static void CopyDir(string fromDir, string toDir)
        {
            // A missing source folder makes the method return without doing anything. The target
            // is created if needed, and the subtree is copied one level per call.
            if (!Directory.Exists(fromDir))
                return;

            if (!Directory.Exists(toDir))
            {
                Directory.CreateDirectory(toDir);
            }

            string[] files = Directory.GetFiles(fromDir);
            foreach (string fromFileName in files)
            {
                string fileName = Path.GetFileName(fromFileName);
                string toFileName = Path.Combine(toDir, fileName);
                // File.Copy without the overwrite flag throws IOException when the target file
                // already exists. That stops the remaining copy, and files already copied stay in
                // place.
                File.Copy(fromFileName, toFileName);
            }

            string[] sonDirs = Directory.GetDirectories(fromDir);
            foreach (string fromSonDir in sonDirs)
            {
                string sonDirName = Path.GetFileName(fromSonDir);
                string toSonDir = Path.Combine(toDir, sonDirName);
                CopyDir(fromSonDir, toSonDir);
            }
        }
        ///<summary>文件夹移动
        ///</summary>
        public static void MoveDir(string fromDir, string toDir)
        {
            if (!Directory.Exists(fromDir))
                return;
            CopyDir(fromDir, toDir);
            // The source is deleted only after CopyDir returns. An exception during the copy
            // leaves the source untouched.
            Directory.Delete(fromDir, true);
        }

        ///<summary>
        ///把文本转换为Stream对象
        ///</summary>
        public static Stream WriteTxt(string path, int streamType)
        {
            Stream destStream = Stream.Null;

            // With 1, path is opened as a file for appending, created if missing. With 2, path
            // itself is treated as text and returned as its UTF-8 bytes in a MemoryStream. Any
            // other value returns Stream.Null.
            switch (streamType)
            {
                case 1:
                    // FileShare.ReadWrite lets other handles read and write the file while the
                    // returned stream stays open; the caller must close it.
                    destStream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    break;
                case 2:
                    destStream = new MemoryStream(Encoding.UTF8.GetBytes(path));
                    break;
            }

            return destStream;
        }
        ///<summary>
        ///直接保存文本信息到文本中
        ///</summary>
        public static void WriteTxt(string path, string content)
        {
            // Appends content plus a line break, creating the file if it does not exist. Closing
            // the writer also closes the underlying stream.
            FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(content);
            sw.Flush();
            sw.Close();
            fs.Close();
        }

        ///<summary>
        ///创建二维码（会通过参数确定保存的文件路径）
        ///</summary>
        //创建二维码
        public static string CreateQrCode(string path, string content, System.Drawing.Imaging.ImageFormat imgType, int moduleSize = 5)
        {
            return QrCodeHelper.Create(path, content, imgType, moduleSize);
        }

        public static string CreateQrCode(string path, string content)
        {
            // Uses PNG and a module size of 5.
            return QrCodeHelper.Create(path, content, ImageFormat.Png, 5);
        }

        ///<summary>
        ///创建二维码(返回【MemoryStream】类型的数据)
        ///</summary>
        public static MemoryStream CreateQrFileStream(string content, System.Drawing.Imaging.ImageFormat imgType, int moduleSize = 5)
        {
            MemoryStream ms = QrCodeHelper.CreateQrFileStream(content, imgType, moduleSize);

            return ms;
        }
        public static MemoryStream CreateQrFileStream(string path, string content)
        {
            // The QR image is built from content alone, as PNG with a module size of 5.
            MemoryStream ms = QrCodeHelper.CreateQrFileStream(content, ImageFormat.Png, 5);

            return ms;
        }

    }

}
