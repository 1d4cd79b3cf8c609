/*
 * Encrypts a string to Base64 and back with AES, deriving a 256-bit key from the key string by
 * PBKDF2 over a fixed salt with 1000 iterations. Encrypt writes the random IV in front of the
 * cipher text and Decrypt reads it back from there. The two must therefore agree on that layout
 * and use the same key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace gTools
{
    /// <summary>
    /// The cipher for stored passwords: AES with a key derived from the given key string, a random
    /// IV stored before the cipher text, the whole as Base64.
    /// </summary>
    public static class EncDec
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("gTools.EncDec");

        public static string Encrypt(string text, string key)
        {
            using (Aes aes = Create(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                // Null text is encrypted as empty. With the default CBC mode and PKCS7 padding, 5
                // bytes of text give one 16-byte block; with the 16-byte IV added, that makes 32
                // bytes, or 44 Base64 characters.
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Create(key))
            {
                // Create made a random IV, which is replaced here with the first 16 bytes of the
                // data. Input shorter than that makes Array.Copy throw.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            aes.GenerateIV();
            return aes;
        }
    }
}
