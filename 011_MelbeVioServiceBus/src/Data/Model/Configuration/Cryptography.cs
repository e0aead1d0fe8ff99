/*
 * The output is the Base64 of a 16-byte IV followed by the cipher text, and DecryptString reads
 * the IV back from the front. The key text is hashed with SHA-256 into a 32-byte AES key, so key
 * text of any length works.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    /// <summary>
    /// Encrypts the passwords kept in the settings files: AES with a key derived from the key text,
    /// a random IV written before the cipher text, all as Base64.
    /// </summary>
    public static class Cryptography
    {
        public static string EncryptString(string text, string key)
        {
            // Null or empty text is returned unchanged, so it also decrypts unchanged.
            if (string.IsNullOrEmpty(text))
                return text;

            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
                // A new random IV on each call makes the same password encrypt to different text
                // each time, so stored values can only be compared after decrypting.
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    // Disposing the CryptoStream writes the final padded block, which is why
                    // ToArray runs after this block closes.
                    using (var stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(text);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string DecryptString(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;

            // Text that is not Base64 throws a FormatException here.
            var data = Convert.FromBase64String(cipherText);
            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
                // BlockSize is 128 bits, so the IV is 16 bytes.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
