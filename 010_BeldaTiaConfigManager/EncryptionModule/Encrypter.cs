using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionModule
{
    /// <summary>
    /// Encrypts the passwords that the settings keep (the chained proxy password): AES with a key
    /// and IV derived from the module's own pass phrase; the result is Base64 text.
    /// </summary>
    public static class Encrypter
    {
        private const string passPhrase = "WebMonitor.EncryptionModule";
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("EncryptionModule.Encrypter");

        public static string Encrypt(string text)
        {
            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string text)
        {
            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var keyBytes = new Rfc2898DeriveBytes(passPhrase, salt, 1000))
            {
                aes.Key = keyBytes.GetBytes(32);
                aes.IV = keyBytes.GetBytes(16);
            }
            return aes;
        }
    }
}
