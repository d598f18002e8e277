/*
 * Hashes passwords with Pub.MD5.Md5String in two forms. The super-account form hashes the password
 * alone, while the common form appends EncryptSeed4UserPassWord first and lowercases the result.
 */
using System;
using System.Security.Cryptography;
using TelleLia.Pub;
namespace TelleLia.Authorize
{
    /// <summary>
    /// 人力资源密码类
    /// </summary>
    public class HrPasswordClass
    {
        /// <summary>
        /// Appended to every common password before hashing, so changing it changes the hash
        /// produced for the same password.
        /// </summary>
        public const string EncryptSeed4UserPassWord = "YOUR_PASSWORD_SALT";
        /// <summary>
        /// 加密超级账户密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string EncryptSuperPassword(string password)
        {
            return Pub.MD5.Md5String(password);
        }
        /// <summary>
        /// 加密普通用户的账户密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string EncryptCommonPassword(string password)
        {
            return Pub.MD5.Md5String(password + EncryptSeed4UserPassWord).ToLower();
        }
    }
}
