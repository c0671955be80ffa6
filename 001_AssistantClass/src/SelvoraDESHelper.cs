/*
 * Provides two DES schemes. The static Encode and Decode pair uses fixed ASCII key and IV strings
 * with the provider's default mode and carries ciphertext as Base64 text. Instances built by
 * CreateDES use ECB with PKCS7 padding and a key derived from a constant prefix plus today's date,
 * and all of their string and byte encryption runs through DeCodeData. Because the instance key
 * changes daily, data encrypted by one instance decrypts only with an instance created on the same
 * local date.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace AssistantClass
{
    /// <summary>
    /// DES加密类
    /// </summary>
    public class SelvoraDESHelper
    {
        public static string Encode(string data)//加密
            {
            string Key_64 = "KEY_HERE";
            string Iv_64 = "IV_HERE_";
            try
            {
                // Encode and Decode must hold identical key and IV strings, and each string must
                // give eight ASCII bytes, because DES takes an 8-byte key and an 8-byte IV.
                byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(Key_64);
                byte[] byIv = System.Text.ASCIIEncoding.ASCII.GetBytes(Iv_64);

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();

                CryptoStream cst = new CryptoStream(ms, des.CreateEncryptor(byKey, byIv), CryptoStreamMode.Write);

                StreamWriter sw = new StreamWriter(cst);
                sw.Write(data);
                sw.Flush();
                // FlushFinalBlock writes the last padded block; without it, the trailing plaintext
                // bytes would be missing from the stream.
                cst.FlushFinalBlock();
                sw.Flush();
                // GetBuffer returns the whole internal buffer, which can be longer than the data
                // written, so only ms.Length bytes are encoded.
                return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
            }
            catch (Exception ex)
            {

                return ex.Message;
            }
        }

        public static string Decode(string data)//解密
        {
            string Key_64 = "KEY_HERE";
            string Iv_64 = "IV_HERE_";
            try
            {
                byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(Key_64);
                byte[] byIv = System.Text.ASCIIEncoding.ASCII.GetBytes(Iv_64);

                byte[] byEnc = Convert.FromBase64String(data);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream(byEnc);



                CryptoStream cst = new CryptoStream(ms, des.CreateDecryptor(byKey, byIv), CryptoStreamMode.Read);

                StreamReader sr = new StreamReader(cst);
                // The reader decodes the plaintext as UTF-8, matching the StreamWriter default
                // used in Encode.
                return sr.ReadToEnd();
            }
            catch (Exception)
            {
                // 无法解密时返回 null，不把错误信息当作明文
                return null;

            }
        }


        #region DES.NewKey

        /// <summary>
        /// This algorithm instance is shared by every Encrypt and Decrypt call on the object;
        /// CreateDES sets its key once.
        /// </summary>
        private SymmetricAlgorithm _des;

        private byte[] Key
        {
            set
            {
                _des.Key = value;
            }
        }

        /// <summary>
        /// 创建加密对象
        /// </summary>
        /// <returns></returns>
        public static SelvoraDESHelper CreateDES()
        {
            SelvoraDESHelper des = new SelvoraDESHelper(System.Security.Cryptography.DES.Create());
            des.Key = Convert.FromBase64String(CreateDESKey());
            return des;
        }

        private SelvoraDESHelper(SymmetricAlgorithm des)
        {
            _des = des;
            // ECB uses no IV, so only the key needs setting, and PKCS7 padding lets input of any
            // length be encrypted.
            _des.Mode = System.Security.Cryptography.CipherMode.ECB;
            _des.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        }


        /// <summary>
        /// 基于当前日期生成一个Key值
        /// </summary>
        /// <returns></returns>
        private static string CreateDESKey()
        {
            // The date part makes the key change daily. DES.Key accepts only 8 bytes, so this
            // string needs 16 characters for the setter in CreateDES to accept the result.
            string key = $"{"KEY_PREFIX"}{DateTime.Now.ToString("yyMMdd")}";
            byte[] key_ascii = Encoding.ASCII.GetBytes(key);    //转换ascii编码

            byte[] bytes = new byte[key_ascii.Length / 2];
            sbyte[] ssbytes = new sbyte[key_ascii.Length];

            //将各数的范围从0-255 转换为 -128~127
            for (int i = 0; i < key_ascii.Length; i++)
            {
                if (key_ascii[i] > 127)
                    ssbytes[i] = (sbyte)(key_ascii[i] - 256);
                else
                    ssbytes[i] = (sbyte)key_ascii[i];
            }
            sbyte[] number = new sbyte[ssbytes.Length / 2];

            // 0:48, 1:49, 2:50, 3:51, 4:52, 5:53, 6:54, 7:55, 8:56, 9:57
            sbyte numSpan = 57;
            sbyte charRight = 7;
            sbyte span = 0;
            for (int i = 0; i < number.Length; i++)
            {
                #region 依照数字及十六进位编码的特性来作转换

                // Each pair of hex characters becomes one byte. Digits (ASCII 48 to 57) keep their
                // code, letters lose 7 so that 'A' (65) becomes 58, and only the low four bits are
                // kept; "1A" therefore gives 0x10 | 0x0A = 0x1A.
                ssbytes[i * 2] -= ssbytes[i * 2] > numSpan ? charRight : span;
                ssbytes[i * 2 + 1] -= ssbytes[i * 2 + 1] > numSpan ? charRight : span;

                number[i] = (sbyte)((ssbytes[i * 2] << 4 & 0xF0) |
                     (ssbytes[i * 2 + 1] & 0x0F));
                #endregion
            }
            // The cast through Array reinterprets the sbyte array as byte[] under the runtime's
            // array conversion rules.
            byte[] byArr = (byte[])(Array)number;
            return Convert.ToBase64String(byArr);
        }

        /// <summary>
        /// 加密数据成Base64
        /// </summary>
        /// <param name="data">要加密的数据</param>
        /// <returns>Base64加密后字符串</returns>
        public string Encrypt(string data)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data)));
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="data">要解密的数据</param>
        /// <returns>解密成功后明文</returns>
        public string Decrypt(string data)
        {
            byte[] plain = Decrypt(Convert.FromBase64String(data));
            // DeCodeData returns null when the transform fails, and that null is passed on here
            // instead of being decoded.
            return plain == null ? null : Encoding.UTF8.GetString(plain);
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="data">要加密的数据</param>
        /// <returns>加密成功后字符串</returns>
        public byte[] Encrypt(byte[] data)
        {
            return DeCodeData(data, false);
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="data">要解密的数据</param>
        /// <returns>解密成功后明文</returns>
        public byte[] Decrypt(byte[] data)
        {
            return DeCodeData(data, true);
        }

        /// <summary>
        /// 处理数据
        /// </summary>
        /// <param name="data">要解密的数据</param>
        /// <param name="decrypt">是否解密数据</param>
        /// <returns>处理后的数据</returns>
        private byte[] DeCodeData(byte[] data, bool decrypt)
        {
            ICryptoTransform ct = null;
            try
            {
                // A fresh transform is created for each call from the shared algorithm and
                // disposed in finally, so no transform state carries over between calls.
                ct = decrypt ? _des.CreateDecryptor() : _des.CreateEncryptor();
                // TransformFinalBlock processes the whole input, including padding, in one step;
                // any failure, such as a wrong key or corrupt data, yields null.
                return ct.TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (ct != null) ct.Dispose();
            }
        }

        #endregion

    }
}
