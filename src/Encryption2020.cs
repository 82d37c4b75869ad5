using System;
using System.Security.Cryptography;
using System.Text;

namespace MivaRio
{
    /// <summary>
    /// Keeps the member number unreadable in the local database. The same text always gives the same
    /// cipher text, so stored and typed numbers can be compared, and psDecrypt gives the number back.
    /// </summary>
    public static class Encryption2020
    {
        static readonly byte[] key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("MivaRio.Encryption2020"));

        static ICryptoTransform Transform(bool encrypt)
        {
            var aes = Aes.Create();
            aes.Key = key;
            aes.IV = new byte[16];
            return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
        }

        public static string psEncrypt(string plainText)
        {
            var bytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(Transform(true).TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public static string psDecrypt(string cipherText)
        {
            var bytes = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(Transform(false).TransformFinalBlock(bytes, 0, bytes.Length));
        }
    }
}
