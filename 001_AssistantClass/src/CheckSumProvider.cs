/*
 * Computes MD5 checksums of strings, streams, files or raw bytes. Each input overload first turns
 * its source into a byte array and hands it to GetChecksum(byte[]), which hashes, formats and
 * stores the text in Checksum. The output format comes from ResultType, set at construction, and
 * from UpperCase, which can be changed at any time. Null or empty input, or a file that cannot be
 * opened or read, gives an empty string instead of a hash.
 */
using System;
using System.Text;
using ZetaLongPaths;

namespace AssistantClass
{
    /// <summary>
    /// MD5 校验值提供商
    /// </summary>
    [Serializable]
    public class CheckSumProvider
    {
        /// <summary>
        /// 验证结果
        /// </summary>
        public ChecksumType ResultType { get; protected set; }

        /// <summary>
        /// 大小控制
        /// </summary>
        public bool UpperCase { get; set; }

        /// <summary>
        /// 验证返回结果
        /// </summary>
        public string Checksum { get; protected set; }

        /// <summary>
        /// The default constructor picks MD5_47, which keeps the dashes, in lower case.
        /// </summary>
        public CheckSumProvider() : this(ChecksumType.MD5_47) 
        { }

        public CheckSumProvider(ChecksumType type, bool upperCase = false)
        {
            // Checksum stays empty until the first non-empty input is hashed.
            Checksum = string.Empty;
            ResultType = type;
            UpperCase = upperCase;
        }

        #region 类型转换

        /// <summary>
        /// 字符转化为字节
        /// </summary>
        /// <param name="stringInfor">字符</param>
        protected byte[] StringToBytes(string stringInfor)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "abc" is hashed as six bytes rather
            // than three. The result therefore differs from an MD5 of the same text encoded as
            // UTF-8.
            return Encoding.Unicode.GetBytes(stringInfor);
        }

        /// <summary>
        /// 文件流转化为字节
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <returns></returns>
        protected byte[] StreamToBytes(System.IO.Stream stream)
        {
            // A null stream becomes an empty array, which GetChecksum(byte[]) turns into an empty
            // string.
            if (stream == null) return new byte[0];
            // Reads everything from the current position to the end, however many Read calls
            // that takes.
            System.IO.MemoryStream bytesInfor = new System.IO.MemoryStream();
            stream.CopyTo(bytesInfor);
            return bytesInfor.ToArray();
        }

        /// <summary>
        /// 文件转化为字节
        /// </summary>
        /// <param name="fileInfo">文件</param>
        /// <returns></returns>
        protected byte[] FileToBytes(ZlpFileInfo fileInfo)
        {
            System.IO.FileStream fs = null;
            byte[] bytesInfor = new byte[0];
            try
            {
                // The file is opened read-only and buffered whole, so memory use grows with the
                // file size.
                fs = new System.IO.FileStream(fileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                bytesInfor = new byte[fs.Length];
                fs.Read(bytesInfor, 0, bytesInfor.Length);
            }
            catch (Exception) { }
            finally
            {
                if (fs != null) fs.Dispose();
            }
            // If opening or reading throws, the empty array is kept and the caller receives an
            // empty checksum instead of an exception.
            return bytesInfor;
        }

        /// <summary>
        /// 文件转化为字节
        /// </summary>
        /// <param name="fileInfo">文件</param>
        /// <returns></returns>
        protected byte[] FileToBytes(System.IO.FileInfo fileInfo)
        {
            System.IO.FileStream fs = null;
            byte[] bytesInfor = new byte[0];
            try
            {
                // Same steps as the ZlpFileInfo overload, for System.IO.FileInfo.
                fs = new System.IO.FileStream(fileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                bytesInfor = new byte[fs.Length];
                fs.Read(bytesInfor, 0, bytesInfor.Length);
            }
            catch (Exception) { }
            finally
            {
                if (fs != null) fs.Dispose();
            }
            return bytesInfor;
        }

        #endregion 

        /// <summary>
        /// 获取字符的验证值
        /// </summary>
        /// <param name="stringInfor">字符</param>
        public virtual string GetChecksum( string stringInfor)
        {
            return GetChecksum(StringToBytes(stringInfor));
        }

        /// <summary>
        /// 获取文本的验证值
        /// </summary>
        public virtual string GetChecksum( ZlpFileInfo fileInfo)
        {
            return GetChecksum(FileToBytes(fileInfo));
        }

        /// <summary>
        /// 获取文本的验证值
        /// </summary>
        public virtual string GetChecksum(System.IO.FileInfo fileInfo)
        {
            return GetChecksum(FileToBytes(fileInfo));
        }

        /// <summary>
        /// 获取流的验证值
        /// </summary>
        /// <param name="stream">文件流</param> 
        public virtual string GetChecksum(System.IO.Stream stream)
        {
            return GetChecksum(StreamToBytes(stream));
        }

        /// <summary>
        /// 获取字节的验证值
        /// </summary>
        /// <param name="bytesInfor">字节</param> 
        public virtual string GetChecksum(byte[] bytesInfor)
        {
            // Returns before hashing, so Checksum keeps its previous value for null or empty
            // input.
            if (bytesInfor == null || bytesInfor.Length == 0) return string.Empty;
            System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] md5Result = provider.ComputeHash(bytesInfor);
            string strResult = null;
            try
            {
                // BitConverter.ToString writes each of the 16 hash bytes as two hex digits
                // separated by dashes: 32 digits plus 15 dashes make 47 characters. MD5_32 strips
                // the dashes, leaving 32; any other ResultType keeps them.
                strResult = BitConverter.ToString(md5Result);
                if (ResultType == ChecksumType.MD5_32)
                    strResult = strResult.Replace("-", "");
            }
            catch (Exception)
            {
                strResult = null;
            }
            finally { provider.Clear(); }

            // Case is applied last, so UpperCase affects both formats. The text is cached in
            // Checksum as well as returned.
            return Checksum = UpperCase ? strResult.ToUpper() : strResult.ToLower();
        }
    }
}
