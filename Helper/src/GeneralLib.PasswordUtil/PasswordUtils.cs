/*
 * Encrypts strings with AES under one fixed key and a fresh random IV for each call, stored as
 * Base64 of the IV followed by the ciphertext; decryption splits them apart again.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GeneralLib.PasswordUtil
{
    /// <summary>Keeps passwords in the program's files encrypted (AES, with a key of the program).</summary>
    public static class PasswordUtils
    {
        /// <summary>
        /// The 32-byte key is derived once, when the type is first used, by PBKDF2 with 1000
        /// iterations from fixed inputs, so every call and every run gets the same key.
        /// </summary>
        private static readonly byte[] key = new Rfc2898DeriveBytes("ADAccountTracker", Encoding.UTF8.GetBytes("ADAccountTracker.PasswordUtils"), 1000).GetBytes(32);

        public static string GetEncryptPasswordString(string plain)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(plain ?? string.Empty);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                var all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        public static string GetDecryptedPasswordString(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted)) return string.Empty;
            byte[] all = Convert.FromBase64String(encrypted);
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                var iv = new byte[16];
                // The first 16 bytes are the IV written by encryption, since an AES IV is one
                // 16-byte block; the remaining bytes are the ciphertext.
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16));
            }
        }
    }
}
