/*
 * Reads and checks a Base64 token whose last 20 bytes are a SHA-1 digest. GetLogicName returns the
 * bytes between a 20-byte head and that digest as text, and CompareKey recomputes the digest using
 * a shared key.
 */
using System;
using System.Text;

namespace TelleLia.ThirdPart
{
    public class KKLogin
    {

        #region 校验算法
        /// <summary>
        /// Decoding a 60-byte token gives bytes 20 to 39 as the name; a token shorter than 40 bytes
        /// gives a negative array size and throws.
        /// </summary>
        public static string GetLogicName(string ltpaToken)
        {
            byte[] buffer = Convert.FromBase64String(ltpaToken);
            int cnt = buffer.Length;
            byte[] userName = new byte[cnt - 40];
            for (int i = 20; i < cnt - 20; ++i)
            {
                userName[i - 20] = buffer[i];
            }
            string user = Encoding.Default.GetString(userName);
            return user;
        }

        /// <summary>
        /// Returns true when the token's final 20 bytes equal SHA-1 over the preceding bytes
        /// followed by the first 20 bytes of the decoded key.
        /// </summary>
        public static bool CompareKey(string ltpaToken, string kkKey)
        {
            byte[] buffer = Convert.FromBase64String(ltpaToken);
            int cnt = buffer.Length;
            byte[] userName = new byte[cnt - 20];
            for (int i = 0; i < cnt - 20; ++i)
            {
                userName[i] = buffer[i];
            }

            byte[] KensingtonToken = Convert.FromBase64String(kkKey);

            System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            // The key must decode to at least 20 bytes, and only its first 20 are used.
            for (int i = cnt - 20; i < cnt; ++i)
            {
                buffer[i] = KensingtonToken[i - cnt + 20];
            }
            byte[] hash = sha.ComputeHash(buffer);
            for (int i = cnt - 20; i < cnt; ++i)
            {
                buffer[i] = hash[i - cnt + 20];
            }
            string a = Convert.ToBase64String(buffer);
            // The rebuilt token is compared byte by byte with the original using FixedTimeEquals.
            if (System.Security.Cryptography.CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(ltpaToken), Encoding.UTF8.GetBytes(a)))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
