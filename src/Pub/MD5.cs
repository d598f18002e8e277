/*
 * Computes MD5 digests and renders them as uppercase hex with the dashes from
 * BitConverter.ToString removed, giving 32 characters. HashString encodes text with
 * Encoding.Default, while the static methods use UTF-8, so non-ASCII input can hash differently on
 * runtimes whose default encoding is not UTF-8. Md5String16 keeps only the middle 8 digest bytes.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
namespace TelleLia.Pub
{
    /// <summary>
    /// MD5加密
    /// </summary>
    public class MD5
    {
        /// <summary>
        /// 获取文件的Md5
        /// </summary>
        /// <param name="sInputFilename"></param>
        /// <returns></returns>
        public string HashFile(string sInputFilename)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            FileStream file = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
            // The buffer is sized to the whole file, so the entire file is held in memory before
            // hashing.
            byte[] retVal = new byte[file.Length];
            file.Read(retVal, 0, retVal.Length);
            file.Close();
            // BitConverter gives pairs like "AB-CD-…" over 16 bytes, and stripping the dashes
            // leaves 32 hex characters.
            return BitConverter.ToString(md5.ComputeHash(retVal)).Replace("-", "");

        }
        /// <summary>
        /// 获取字符串的MD5
        /// </summary>
        /// <param name="sInputString">输入字符串</param>
        /// <returns>输出大写字符串</returns>
        public string HashString(string sInputString)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            return BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(sInputString))).Replace("-", "");
        }
        /// <summary>
        /// md5 加密出串出来 128位的16进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Md5String(string str)
        {
            MD5CryptoServiceProvider m = new MD5CryptoServiceProvider();
            return BitConverter.ToString(m.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "");
        }
        /// <summary>
        /// 16位MD5
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Md5String16(string str)
        {
            MD5CryptoServiceProvider m = new MD5CryptoServiceProvider();
            // Bytes 4 through 11 of the digest become 16 hex characters. These match characters 9
            // to 24 of Md5String's output for the same input.
            return BitConverter.ToString(m.ComputeHash(Encoding.UTF8.GetBytes(str)), 4, 8).Replace("-", "");
        }
        protected static string connStr = string.Empty;
    }
}
