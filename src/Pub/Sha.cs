/*
 * Hashes the UTF-8 bytes of a string with SHA-256 and returns the hex digest, lowercase unless
 * upper is true.
 */
using System.Text;
using System.Security.Cryptography;
using System;

namespace TelleLia.Pub
{
    public class Sha
    {
        public static string Sha256String(string str, bool upper = false)
        {
            byte[] sha256Str = Encoding.UTF8.GetBytes(str);
            var hashstring = new SHA256CryptoServiceProvider();
            sha256Str = hashstring.ComputeHash(sha256Str);
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte item in sha256Str)
            {
                // x2 writes each byte as two hex digits, so 0x0A becomes "0a" and the 32-byte hash
                // always gives 64 characters.
                stringBuilder.AppendFormat("{0:x2}", item);
            }
            if (!upper)
                return stringBuilder.ToString();
            else
                return stringBuilder.ToString().ToUpper();
        }
    }
}
