/*
 * Encrypts UTF-8 text with an RSA public key under PKCS#1 v1.5 padding and returns Base64. Encrypt
 * takes the key in .NET XML form. Encrypt2 takes a bare Base64 PEM body and first converts it
 * through PublicKey_PEMConvertToXML. That conversion wraps the body in PEM markers, parses it with
 * BouncyCastle, copies the modulus and exponent into RSAParameters and exports XML.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelleLia.Pub
{
    public class RSA
    {
        public static string Encrypt(string clearText, string publicKeyXml)
        {
            System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create();
            rsa.FromXmlString(publicKeyXml);
            // PKCS#1 v1.5 limits the plaintext to the key size in bytes minus 11, so 245 UTF-8
            // bytes for a 2048-bit key. Longer input throws CryptographicException.
            var buffer = rsa.Encrypt(Encoding.UTF8.GetBytes(clearText), RSAEncryptionPadding.Pkcs1);
            return Convert.ToBase64String(buffer);
        }

        public static string Encrypt2(string clearText, string publicKey)
        {
            string publicKeyXml = PublicKey_PEMConvertToXML(publicKey);
            System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create();
            rsa.FromXmlString(publicKeyXml);
            var buffer = rsa.Encrypt(Encoding.UTF8.GetBytes(clearText), RSAEncryptionPadding.Pkcs1);
            return Convert.ToBase64String(buffer);
        }

        public static string PublicKey_PEMConvertToXML(string publicKey)
        {
            // publicKey must be the Base64 body alone, because the BEGIN and END lines are added
            // here.
            string pem = "-----BEGIN PUBLIC KEY-----"
                        + Environment.NewLine
                        + publicKey
                        + Environment.NewLine
                        + "-----END PUBLIC KEY-----" + Environment.NewLine;

            RsaKeyParameters bCryptPublicKey;
            using (var memoryStream = new MemoryStream())
            {
                memoryStream.Write(Encoding.UTF8.GetBytes(pem));
                memoryStream.Seek(0, SeekOrigin.Begin);

                using (var streamReader = new StreamReader(memoryStream))
                {
                    // A PEM key of another type, such as EC, makes this cast throw
                    // InvalidCastException.
                    bCryptPublicKey = (RsaKeyParameters)new PemReader(streamReader).ReadObject();
                }
            }
            RSAParameters rsaParameters = new RSAParameters()
            {
                Modulus = bCryptPublicKey.Modulus.ToByteArrayUnsigned(),
                Exponent = bCryptPublicKey.Exponent.ToByteArrayUnsigned()
            };

            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider();
            rsaCryptoServiceProvider.ImportParameters(rsaParameters);
            // Passing false exports only the public modulus and exponent.
            return rsaCryptoServiceProvider.ToXmlString(false);
        }
    }
}
