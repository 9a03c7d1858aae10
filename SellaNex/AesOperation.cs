using System;
using System.Security.Cryptography;
using System.Text;

namespace SellaNex
{
    public static class AesOperation
    {
        /// <summary>
        /// Decrypts Base64 of AES-256-CBC with PKCS7 padding, keyed by the UTF-8 bytes of key and a
        /// zero IV, into UTF-8 text.
        /// </summary>
        public static string DecryptString(string key, string cipherText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = new byte[16];
                byte[] buffer = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(buffer, 0, buffer.Length));
            }
        }
    }
}
