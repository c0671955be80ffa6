/*
 * Provides static text transforms for this library: symmetric encrypt/decrypt pairs over Rijndael,
 * DES and TripleDES that emit Base64 or lowercase hex, a self-keyed Rijndael scheme whose key is
 * an HMAC-SHA1 of the plaintext, MD5 hex digests, reversible character shifts, and table lookups
 * between characters and codes. Each decrypt method reverses only its own encrypt partner, because
 * text encoding, padding and key form differ between pairs. Shared state lives in public statics:
 * the DESKey array used by the one-argument Rijndael overloads, and MD5Key plus Encryption, which
 * GetMD5Code reads on every call, so set them before hashing. The lookup methods rely on
 * AlgorithmHelper's paired arrays matching position for position.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AssistantClass
{
    /// <summary>
    /// 加密与解密类
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="strSource">待加密的字符串</param>
        public static string DESEncrypt(string strSource)
        {
            // Uses the public static DESKey array; reassigning or mutating it changes the result
            // here and in DESDecrypt(string), so text encrypted under one value only decrypts
            // while the same bytes are in place.
            return DESEncrypt(strSource, DESKey);
        }

        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="key">加密密钥</param>
        /// <param name="strSource">待加密的字符串</param>
        public static string DESEncrypt(string strSource, byte[] key)
        {
            // Despite the method name this runs Rijndael with its default 16-byte block; the key
            // must be 16, 24 or 32 bytes (the DESKey arrays hold 32). ECB mode uses no IV, and
            // Zeros padding fills the last block with zero bytes, e.g. "ab" is 4 UTF-16 bytes,
            // padded to 16, encrypted to 16 bytes and returned as 24 Base64 characters.
            SymmetricAlgorithm mobjCryptoService = Rijndael.Create();
            mobjCryptoService.Key = key;
            mobjCryptoService.Mode = CipherMode.ECB;
            mobjCryptoService.Padding = PaddingMode.Zeros;
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, mobjCryptoService.CreateEncryptor(), CryptoStreamMode.Write);
            // UTF-16LE, two bytes per char; DESDecrypt reads back with Encoding.Unicode, so
            // changing one side breaks the round trip.
            byte[] buffer = Encoding.Unicode.GetBytes(strSource);
            cStream.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock pads and encrypts the final partial block; without it the last block
            // of plaintext would never reach mStream.
            cStream.FlushFinalBlock();
            // MemoryStream.ToArray still works after the CryptoStream closes the underlying
            // stream, so the result is read afterwards.
            cStream.Close();

            return Convert.ToBase64String(mStream.ToArray());
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="strSource">待解密的字符串</param>
        public static string DESDecrypt(string strSource)
        {
            return DESDecrypt(strSource, DESKey);
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="key">解密密钥</param>
        /// <param name="strSource">待解密的字符串</param>
        public static string DESDecrypt(string strSource, byte[] key)
        {
            // Settings must mirror DESEncrypt exactly: same key bytes, ECB and Zeros. The Zeros
            // decryptor does not remove padding, and for the same reason any zero characters the
            // original text really ended with are also lost by the trim below.
            SymmetricAlgorithm mobjCryptoService = Rijndael.Create();
            mobjCryptoService.Key = key;
            mobjCryptoService.Mode = CipherMode.ECB;
            mobjCryptoService.Padding = PaddingMode.Zeros;

            ICryptoTransform ct = mobjCryptoService.CreateDecryptor();

            // Throws FormatException on text that is not valid Base64; the decoded length must be
            // a multiple of 16 bytes for the block cipher.
            byte[] byt = Convert.FromBase64String(strSource);

            MemoryStream ms = new MemoryStream(byt);
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
            // Encoding.Unicode pairs with the UTF-16 bytes produced in DESEncrypt.
            StreamReader sr = new StreamReader(cs, Encoding.Unicode);

            // PaddingMode.Zeros leaves the padding as trailing '\0' characters.
            return sr.ReadToEnd().TrimEnd('\0');
        }

        /// <summary>
        /// 默认密钥
        /// </summary>
        public static byte[] DESKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                         0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        /// <summary>
        /// 密钥
        /// </summary> 
        public static byte[] DESKey1 = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                         0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        /// <summary>
        /// 密钥
        /// </summary> 
        public static byte[] DESKey2 = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                         0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        /// <summary>
        /// 用DES算法加密字符串，加密后返回十六进制格式
        /// </summary>
        /// <param name="str">要加密的字符串</param>
        /// <param name="key">加密密钥</param>
        public static string DESASCIIEncrypt(string str, string key)
        {
            // DES needs exactly 8 key bytes, so key must UTF-8-encode to 8 bytes (for example 8
            // ASCII characters) or the Key assignment throws. The same bytes go into IV, which ECB
            // mode does not use. Default PKCS7 padding rounds up to whole 8-byte blocks: "abc" is
            // 3 bytes, becomes one 8-byte block and 16 hex characters.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.GetEncoding("UTF-8").GetBytes(str);
            des.Mode = CipherMode.ECB;
            des.Key = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            des.IV = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            StringBuilder builder = new StringBuilder();
            // Each ciphertext byte becomes two uppercase hex digits, lowered at the end, e.g. 0xAF
            // gives "af"; DESASCIIDecrypt parses either case.
            foreach (byte num in ms.ToArray())
                builder.AppendFormat("{0:X2}", num);

            return builder.ToString().ToLower();
        }

        /// <summary>
        /// 用DES算法解密字符串
        /// </summary>
        /// <param name="pToDecrypt">要解密的字符串</param>
        /// <param name="key">解密密钥</param>
        public static string DESASCIIDecrypt(string pToDecrypt, string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Rebuilds bytes from hex pairs: "0aff" gives {0x0A, 0xFF}. Integer division ignores a
            // trailing odd character, and a non-hex pair throws FormatException.
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Mode = CipherMode.ECB;
            // Key and IV follow DESASCIIEncrypt, so the same 8-byte key string is required.
            des.Key = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            des.IV = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock removes the PKCS7 padding; a wrong key or altered ciphertext usually
            // fails the padding check and throws CryptographicException.
            cs.FlushFinalBlock();
            return System.Text.UTF8Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 用Hash算法加密字符串,前16字节是键，后面是密文
        /// </summary>
        /// <param name="src">要加密的字符串</param>
        public static string EncryptStrByHash(string src)
        {
            // Empty input returns empty text; a null src throws on Length.
            if (src.Length == 0)
                return "";

            // The HMAC key is the plaintext plus the fixed suffix "Test", ASCII-encoded, so each
            // non-ASCII character becomes '?' in the key; the cipher key depends only on the
            // input, so equal inputs always give equal outputs.
            byte[] key = System.Text.Encoding.ASCII.GetBytes((src + "Test").ToCharArray());
            // This 20-byte buffer, left zeroed, is the message fed to the HMAC.
            byte[] buffer = new byte[0x14];

            HMACSHA1 hmacsha = new HMACSHA1(key);
            // Writing through a CryptoStream runs HMACSHA1 as a transform into Stream.Null; Close
            // finalizes the transform, and only then is hmacsha.Hash filled in.
            CryptoStream stream = new CryptoStream(Stream.Null, hmacsha, CryptoStreamMode.Write);
            try
            { stream.Write(buffer, 0, buffer.Length); }
            finally
            { stream.Close(); }

            // HMACSHA1 yields 20 bytes, which Base64 encodes as 28 characters; the first 16 are
            // all Base64 alphabet characters, so their ASCII encoding below is exactly 16 bytes, a
            // 128-bit key.
            string rndKey = Convert.ToBase64String(hmacsha.Hash).Substring(0, 16);

            byte[] src2 = System.Text.Encoding.ASCII.GetBytes(rndKey.ToCharArray());
            byte[] encSrc = System.Text.Encoding.UTF8.GetBytes(src.ToCharArray());
            byte[] cipherText = new byte[0];

            MemoryStream ms = new MemoryStream();
            RijndaelManaged rm = new RijndaelManaged();
            // The same 16 bytes serve as key and IV; RijndaelManaged otherwise keeps its defaults
            // of CBC mode, PKCS7 padding and 16-byte blocks, so the ciphertext is the UTF-8
            // plaintext plus 1 to 16 padding bytes, in whole blocks.
            stream = new CryptoStream(ms, rm.CreateEncryptor(src2, src2), CryptoStreamMode.Write);

            try
            {
                stream.Write(encSrc, 0, encSrc.Length);
                stream.FlushFinalBlock();
                // Captured before the finally block closes ms.
                cipherText = ms.ToArray();
            }
            finally
            {
                ms.Close();
                stream.Close();
            }

            // Output is the 16-character key followed by Base64 ciphertext: "hello" is 5 UTF-8
            // bytes, one 16-byte block, 24 Base64 characters, 40 characters in all, the shortest
            // possible output.
            return rndKey + Convert.ToBase64String(cipherText);
        }

        /// <summary>
        /// 解Hash算法字符串,前面16字节是键，后面是密文
        /// </summary>
        /// <param name="src">要解密的字符串</param>
        public static string DecrypStrByHash(string src)
        {
            // 40 is the length of the shortest EncryptStrByHash output (16 key characters plus 24
            // for one block), so anything shorter returns empty text; a null src throws.
            if (src.Length < 40)	return "";

            byte[] Base64Array = Convert.FromBase64String(src.Substring(16));
            // The first 16 characters are taken back as key and IV, matching how EncryptStrByHash
            // built them.
            byte[] rndKey = System.Text.Encoding.ASCII.GetBytes(src.Substring(0, 16).ToCharArray());
            // Sized to the ciphertext length, which exceeds the plaintext length by the padding;
            // the decryptor strips the PKCS7 padding, so bytes past the plaintext stay zero and
            // are removed by the filter at the return.
            byte[] decryptArray = new byte[Base64Array.Length];

            RijndaelManaged rm = new RijndaelManaged();
            MemoryStream ms = new MemoryStream(Base64Array);
            CryptoStream stream = new CryptoStream(ms, rm.CreateDecryptor(rndKey, rndKey), CryptoStreamMode.Read);

            try
            {
                stream.Read(decryptArray, 0, decryptArray.Length);
            }
            finally
            {
                ms.Close();
                stream.Close();
            }

            // 明文按 UTF-8 编码，去掉补齐的零字节后还原
            return System.Text.Encoding.UTF8.GetString(decryptArray.Where(b => b > 0).ToArray());
        }

        /// <summary>
        /// 二次加密字符串，应用于系统配置文件中文件名加密
        /// </summary>
        /// <param name="s">待加密的字符串</param>
        public static string ReEncryptStrByHash(string s)
        {
            string encryptStr = EncryptStrByHash(s);
            // Drops the 16-character key prefix and keeps only the Base64 ciphertext, e.g. "hello"
            // yields 24 characters; empty input gives empty text. The result lacks the key, so
            // DecrypStrByHash cannot reverse it.
            return (encryptStr.Length > 16) ? encryptStr.Substring(16) : "";
        }

        /// <summary>
        /// MD5加密算法，生成16位的加密结果。
        /// </summary>
        /// <param name="str">待加密字符</param>
        public static string Md5To16(string str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Encoding.Default depends on the platform, so non-ASCII input may hash differently
            // from Md5To32. BitConverter.ToString(hash, 4, 8) formats digest bytes 4 through 11 as
            // "XX-..." (23 characters); removing dashes leaves 16 uppercase hex digits, the middle
            // 16 of the 32-digit form.
            string resultMD5 = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(str)), 4, 8);
            resultMD5 = resultMD5.Replace("-", "");
            return resultMD5;
        }

        /// <summary>
        /// MD5加密算法，生成32位的加密结果。
        /// </summary>
        /// <param name="str">待加密字符</param>
        public static string Md5To32(string str)
        {
            string Md5Str = "";

            MD5 md5 = MD5.Create();
            //开始加密
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < s.Length; i++)
            {
                // Appends two uppercase hex digits per digest byte, giving 32 characters for MD5's
                // 16 bytes; Md5 below uses lowercase and a salt, so the two never match for the
                // same text.
                Md5Str = Md5Str + s[i].ToString("X2"); //选择hash的格式：X2为大写
            }

            return Md5Str;
        }

        //加密函数 

        /// <summary>
        /// 以Base64的形式返回加密的字符串
        /// </summary>
        /// <param name="str">明文字符串</param>
        /// <returns>返回加密后字符串</returns>
        public static string Encrypt3DES(string str)
        {
            // Both strings are Base64 text decoded into key and IV; the key must decode to 16 or
            // 24 bytes and the IV to 8, or the assignments throw. Decrypt3DES(string) holds its
            // own copy of these literals, and both copies must stay equal.
            string sKey = "3DES_KEY_PLACEHOLDER";
            string sIV = "3DES_IV_PLACEHOLDER";

            SymmetricAlgorithm des = new TripleDESCryptoServiceProvider();
            des.Key = Convert.FromBase64String(sKey);
            des.IV = Convert.FromBase64String(sIV);
            // ECB ignores the IV; PKCS7 pads to 8-byte blocks, so "hello" (5 bytes) becomes 8
            // bytes of ciphertext and 12 Base64 characters.
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des.CreateEncryptor(des.Key, des.IV);
            byte[] byt = Encoding.UTF8.GetBytes(str);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();
            return Convert.ToBase64String(ms.ToArray());

        }

        ///<summary>
        ///以Base64的形式返回加密的字符串
        ///</summary>
        ///<param name="str">明文字符串</param>
        ///<param name="sKey">Base64格式的密钥</param>
        ///<param name="sIV">Base64格式的密钥初始化变量</param>
        ///<returns>返回加密后字符串</returns>
        public static string Encrypt3DES(string str, string sKey, string sIV)
        {
            // Same transform as Encrypt3DES(string) with caller-supplied Base64 key and IV;
            // Decrypt3DES(str, sKey, sIV) needs the same pair.
            SymmetricAlgorithm des = new TripleDESCryptoServiceProvider();
            des.Key = Convert.FromBase64String(sKey);
            des.IV = Convert.FromBase64String(sIV);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des.CreateEncryptor(des.Key, des.IV);
            byte[] byt = Encoding.UTF8.GetBytes(str);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();
            return Convert.ToBase64String(ms.ToArray());
        }

        //解密函数 
        /// <summary>
        /// 以Base64的形式解密加密的字符串
        /// </summary>
        /// <param name="Value">密文字符串</param>
        public static string Decrypt3DES(string Value)
        {
            // Must equal the literals in Encrypt3DES(string) for the round trip to work.
            string sKey = "3DES_KEY_PLACEHOLDER";
            string sIV = "3DES_IV_PLACEHOLDER";

            SymmetricAlgorithm des = new TripleDESCryptoServiceProvider();
            des.Key = Convert.FromBase64String(sKey);
            des.IV = Convert.FromBase64String(sIV);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des.CreateDecryptor(des.Key, des.IV);
            byte[] byt = Convert.FromBase64String(Value);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            // FlushFinalBlock strips PKCS7 padding; a mismatched key or damaged input usually
            // throws CryptographicException here.
            cs.FlushFinalBlock();
            cs.Close();

            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 以Base64的形式解密加密的字符串
        /// </summary>
        /// <param name="str">密文字符串</param>
        /// <param name="sKey">Base64格式的密钥</param>
        /// <param name="sIV">Base64格式的密钥初始化变量</param>
        public static string Decrypt3DES(string str, string sKey, string sIV)
        {
            SymmetricAlgorithm des = new TripleDESCryptoServiceProvider();
            des.Key = Convert.FromBase64String(sKey);
            des.IV = Convert.FromBase64String(sIV);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des.CreateDecryptor(des.Key, des.IV);
            // Throws FormatException when str is not valid Base64.
            byte[] byt = Convert.FromBase64String(str);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 加密英文字段方法
        /// </summary>
        /// <param name="str">加密字符串</param>
        public static string EnCryptEnStr(string str)
        {
            // Keeps only the low byte of each char in the default unchecked context and adds 1,
            // wrapping 255 to 0; characters above U+00FF lose their high byte and do not
            // round-trip.
            byte[] strB = new byte[str.Length];
            for (int i = 0; i <= str.Length - 1; i++)
            {
                strB[i] = (byte)((byte)str[i] + 1);
            }
            str = "";
            // Emits the shifted bytes in reverse: "abc" gives bytes 99, 100, 101 and returns
            // "dcb".
            for (int j = strB.Length - 1; j >= 0; j--)
            {
                str += ((char)strB[j]).ToString();
            }

            return str;
        }

        /// <summary>
        /// 解密英文字符方法
        /// </summary>
        /// <param name="str">解密字符串</param>
        public static string DeCryptEnStr(string str)
        {
            byte[] strB = new byte[str.Length];
            for (int i = 0; i <= str.Length - 1; i++)
            {
                // Inverse of EnCryptEnStr: subtract 1 (0 wraps to 255), then reverse, so "dcb"
                // gives 99, 98, 97, read backwards as "abc".
                strB[i] = (byte)((byte)str[i] - 1);
            }
            str = "";
            for (int j = strB.Length - 1; j >= 0; j--)
            {
                str += ((char)strB[j]).ToString();
            }
            return str;
        }

        /// <summary>
        /// 加密中文方法
        /// </summary>
        /// <param name="str">加密字符串</param>
        public static string EnCryptCnStr(string str)
        {
            string strEn = "";
            for (int i = 0; i < str.Length; i++)
            {
                // Shifts each UTF-16 code unit up by 8, e.g. 'A' (65) becomes 'I' (73); it applies
                // to any character, not only Chinese, and the char cast truncates values past
                // U+FFFF in an unchecked context.
                strEn += ((char)(str[i] + 10 - 2)).ToString();
            }
            return strEn;
        }
        /// <summary>
        /// 解密中文方法
        /// </summary>
        /// <param name="str">解密字符串</param>
        public static string DeCryptCnStr(string str)
        {
            string strEn = "";
            for (int i = 0; i < str.Length; i++)
            {
                // Shifts each code unit down by 8, undoing EnCryptCnStr.
                strEn += ((char)(str[i] - 10 + 2)).ToString();
            }
            return strEn;
        }


        /// <summary>
        /// 获取MD5值
        /// </summary>
        /// <param name="str">字符串</param>
        public static string Md5(string str)
        {
            MD5 md5 = MD5.Create();
            string md = "";
            // Appends a fixed salt suffix before hashing the UTF-8 bytes and returns 32 lowercase
            // hex digits, so results differ from Md5To32 for the same text.
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(str + "%$#@!"));
            for (int i = 0; i < s.Length; i++)
            {
                md += s[i].ToString("x2");
            }
            return md;
        }

        /// <summary>
        /// MD5私钥
        /// </summary>
        public static string MD5Key { get; set; }

        /// <summary>
        /// 是否进行加密
        /// </summary>		
        public static bool Encryption { get; set; }

        /// <summary>
        /// 将字符串转换为字节数组
        /// </summary>
        /// <param name="stringInfor">字符串信息</param>
        /// <returns>字节数组</returns>
        private static byte[] StringToBytes(string stringInfor)
        {
            // UTF-16LE bytes, so string hashes from this path differ from Md5To32's UTF-8 ones for
            // the same text.
            return Encoding.Unicode.GetBytes(stringInfor);
        }

        /// <summary>
        /// 将流转换为字节数组
        /// </summary>
        /// <param name="stream">流</param>
        private static byte[] StreamToBytes(Stream stream)
        {
            // A null stream hashes as empty data, so the MD5 paths return the digest of zero bytes
            // rather than empty text.
            if (stream == null) return new byte[0];

            // 从当前位置读到流尾，一次 Read 可能读不满
            var bytes = new MemoryStream();
            // Copies from the stream's current Position to its end and leaves the stream open;
            // rewind first to hash the whole content.
            stream.CopyTo(bytes);

            return bytes.ToArray();
        }

        /// <summary>
        /// 获取字符串MD5加密码
        /// </summary>
        /// <param name="stringInfor">字符串MD5加密</param>
        /// <returns>加密码</returns>
        public static string GetMD5CodeDirect(string stringInfor)
        {
            return GetMD5CodeDirect(StringToBytes(stringInfor));
        }

        /// <summary>
        /// 获取文件的MD5加密码
        /// </summary>
        /// <param name="stream">流</param>
        /// <returns>加密码</returns>
        public static string GetMD5CodeDirect(Stream stream)
        {
            return GetMD5CodeDirect(StreamToBytes(stream));
        }

        /// <summary>
        /// 获取指定字节数组的加密码
        /// </summary>
        /// <param name="bytesInfor">文件字节数组</param>
        /// <returns>加密码</returns>
        public static string GetMD5CodeDirect(byte[] bytesInfor)
        {
            // Only a null array returns empty text; otherwise the 16-byte digest becomes 32
            // uppercase hex digits with BitConverter's dashes removed.
            if (bytesInfor == null) return "";

            var md5 = new MD5CryptoServiceProvider();
            var hashBytes = md5.ComputeHash(bytesInfor);

            string result = null;
            try
            {
                result = System.BitConverter.ToString(hashBytes).Replace("-", "");
            }
            catch (System.Exception)
            {
                result = null;
            }
            finally
            {
                // Clear releases the hash object on every path.
                md5.Clear();
            }
            return result;
        }

        /// <summary>
        /// 获取字节数组的MD5加密码
        /// </summary>
        /// <param name="bytesInfor">字节数组</param>
        /// <returns>加密码</returns>
        public static string GetMD5Code(byte[] bytesInfor)
        {
            // With Encryption false, MD5Key is ignored and the plain digest comes back, including
            // empty text for null input; otherwise a null bytesInfor throws at Length and a null
            // MD5Key throws while encoding.
            if (!Encryption)
                return GetMD5CodeDirect(bytesInfor);

            var sKey = StringToBytes(MD5Key);
            // Hashes MD5Key's UTF-16 bytes followed by the data: MD5Key "k" (2 bytes) plus 3 data
            // bytes builds a 5-byte buffer with the key at offset 0 and the data at offset 2.
            var bytesTmp = new byte[sKey.Length + bytesInfor.Length];

            sKey.CopyTo(bytesTmp, 0);
            bytesInfor.CopyTo(bytesTmp, sKey.Length);

            return GetMD5CodeDirect(bytesTmp);
        }

        /// <summary>
        /// 获取字符串MD5加密码
        /// </summary>
        /// <param name="stringInfor">字符串</param>
        /// <returns>加密码</returns>
        public static string GetMD5Code(string stringInfor)
        {
            // Keyed path: the result depends on Encryption and MD5Key at call time.
            return GetMD5Code(StringToBytes(stringInfor));
        }

        /// <summary>
        /// 获取文件的MD5加密码
        /// </summary>
        /// <param name="stream">流</param>
        /// <returns>加密码</returns>
        public static string GetMD5Code(Stream stream)
        {
            return GetMD5Code(StreamToBytes(stream));
        }

        /// <summary>
        /// 中文转中文字频加密
        /// </summary>
        /// <param name="chn">加密的中文串</param>
        /// <param name="separator">分隔符</param>
        public static string Chn2ChnCode(string chn, char separator)
        {
            // chn is taken as UTF-16 chars; each is looked up in AlgorithmHelper.Chn and replaced
            // by the ChnCode entry at the same position.
            var chars = chn.ToArray();
            var result = new StringBuilder();

            for (var i = 0; i < chars.Count(); i++)
            {
                var index = DataConvertHelper.ArrayIndex(AlgorithmHelper.Chn, chars[i].ToString());
                // Characters not found (-1) or whose position lies past the end of ChnCode are
                // dropped, so the output can hold fewer codes than the input had characters.
                if (index >= AlgorithmHelper.ChnCode.Count() || index == -1) continue;

                // Each kept code is followed by separator, e.g. with '|' two found characters give
                // "c1|c2|"; ChnCode2Chn trims that trailing separator before splitting.
                if (string.IsNullOrEmpty(separator.ToString()))
                    result.Append(AlgorithmHelper.ChnCode[index]);
                else
                    result.Append(AlgorithmHelper.ChnCode[index]).Append(separator);
            }
            return result.ToString();
        }

        /// <summary>
        /// 中文字频加密转中文
        /// </summary>
        /// <param name="chn">解密的中文串</param>
        /// <param name="separator">分隔符</param>
        /// <param name="isNeedJoin">解密结果是否需要分隔符连接</param>
        public static string ChnCode2Chn(string chn, char separator, bool isNeedJoin)
        {
            // TrimEnd removes the trailing separators Chn2ChnCode leaves, so Split yields no empty
            // last entry; each piece is looked up in ChnCode and mapped back to Chn at the same
            // position.
            var rows = chn.TrimEnd(separator).Split(separator);
            var result = new StringBuilder();

            for (var i = 0; i < rows.Count(); i++)
            {
                var index = DataConvertHelper.ArrayIndex(AlgorithmHelper.ChnCode, rows[i]);
                // Unknown codes, or positions past the end of Chn, are skipped.
                if (index >= AlgorithmHelper.Chn.Count() || index == -1) continue;

                // With isNeedJoin set, separator follows each decoded character, including the
                // last.
                if (!isNeedJoin)
                    result.Append(AlgorithmHelper.Chn[index]);
                else
                    result.Append(AlgorithmHelper.Chn[index]).Append(separator);
            }
            return result.ToString();
        }

        /// <summary>
        /// 中文转中文摩尔斯码加密
        /// </summary>
        /// <param name="chn">加密的中文串</param>
        /// <param name="separator">分隔符</param>
        public static string Morse2MorseCode(string chn, char separator)
        {
            var chars = chn.ToArray();
            var result = new StringBuilder();

            for (var i = 0; i < chars.Count(); i++)
            {
                // Same scheme as Chn2ChnCode with MorseName and MorseCode as the paired arrays;
                // the extra true is passed through to ArrayIndex.
                var index = DataConvertHelper.ArrayIndex(AlgorithmHelper.MorseName, chars[i].ToString(), true);
                // Unmatched characters drop out of the result.
                if (index >= AlgorithmHelper.MorseCode.Count() || index == -1) continue;

                if (string.IsNullOrEmpty(separator.ToString()))
                    result.Append(AlgorithmHelper.MorseCode[index]);
                else
                    result.Append(AlgorithmHelper.MorseCode[index]).Append(separator);
            }
            return result.ToString();
        }

        /// <summary>
        /// 中文摩尔斯码加密转中文
        /// </summary>
        /// <param name="chn">解密的中文串</param>
        /// <param name="separator">分隔符</param>
        /// <param name="isNeedJoin">解密结果是否需要分隔符连接</param>
        public static string MorseCode2Morse(string chn, char separator, bool isNeedJoin)
        {
            // Reverse of Morse2MorseCode: trailing separators are trimmed, each code is looked up
            // in MorseCode and replaced by the MorseName entry at the same index, and unmatched
            // codes are skipped.
            var rows = chn.TrimEnd(separator).Split(separator);
            var result = new StringBuilder();

            for (var i = 0; i < rows.Count(); i++)
            {
                var index = DataConvertHelper.ArrayIndex(AlgorithmHelper.MorseCode, rows[i], true);
                if (index >= AlgorithmHelper.MorseName.Count() || index == -1) continue;

                if (!isNeedJoin)
                    result.Append(AlgorithmHelper.MorseName[index]);
                else
                    result.Append(AlgorithmHelper.MorseName[index]).Append(separator);
            }
            return result.ToString();
        }
    }
}
