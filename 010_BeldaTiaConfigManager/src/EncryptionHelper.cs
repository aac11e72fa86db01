using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Helper class to encrypt and decrypt text values.
    /// </summary>
    internal class EncryptionHelper
    {
        /// <summary>
        /// Salt password for encrypting and decrypting - Dont change this value.
        /// </summary>
        private const string saltPassword = "<encryption-password>";

        /// <summary>
        /// Decrypts an encrypted text value
        /// </summary>
        /// <param name="textToBeDecrypted">Encrypted text value</param>
        /// <returns>Decrypted text value</returns>
        public static string Decrypt(string textToBeDecrypted)
        {
            // Return default dummy password, if invalid text was given for decrypting.
            string decryptedText = "<DummyPassword>";
            // Null, empty or whitespace input returns the fixed placeholder instead of throwing.
            // Non-Base64 input throws FormatException, and data encrypted under a different key or
            // salt throws CryptographicException.
            if (!String.IsNullOrWhiteSpace(textToBeDecrypted))
            {
                RijndaelManaged RijndaelCipher = new RijndaelManaged();
                byte[] EncryptedFormat = Convert.FromBase64String(textToBeDecrypted);
                // The salt is the ASCII digits of the password's length, not the password itself.
                // Encrypt derives it the same way, so the two methods must change together.
                byte[] Salt = Encoding.ASCII.GetBytes(saltPassword.Length.ToString());
                PasswordDeriveBytes PasswordWithSalt = new PasswordDeriveBytes(saltPassword, Salt);
                // PasswordDeriveBytes is stateful: the first 32 bytes become the 256-bit key and
                // the next 16 bytes the IV. Swapping the two calls changes both values and
                // existing ciphertext no longer decrypts.
                ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(PasswordWithSalt.GetBytes(32), PasswordWithSalt.GetBytes(16));
                MemoryStream memoryStream = new MemoryStream(EncryptedFormat);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);
                // Plaintext is never longer than its padded ciphertext, so a buffer the size of
                // the ciphertext is large enough.
                byte[] DecryptedText = new byte[EncryptedFormat.Length];
                int DecryptedDataSize = cryptoStream.Read(DecryptedText, 0, DecryptedText.Length);

                memoryStream.Close();
                cryptoStream.Close();

                // Unicode (UTF-16) must match the encoding used in Encrypt.
                decryptedText = Encoding.Unicode.GetString(DecryptedText, 0, DecryptedDataSize);
            }

            return decryptedText;
        }

        /// <summary>
        /// Encrypts a text value
        /// </summary>
        /// <param name="textToBeEncrypted">Text to be encrypted</param>
        /// <returns>Encrypted text value</returns>
        public static string Encrypt(string textToBeEncrypted)
        {
            string encryptedText = "";
            // Blank input yields an empty string rather than ciphertext.
            if (!String.IsNullOrWhiteSpace(textToBeEncrypted))
            {
                RijndaelManaged RijndaelCipher = new RijndaelManaged();
                // UTF-16 uses two bytes per character. For example, "abc" gives 6 bytes, which is
                // padded to one 16-byte block, and Base64 turns that block into 24 characters.
                byte[] PlainText = Encoding.Unicode.GetBytes(textToBeEncrypted);
                byte[] Salt = Encoding.ASCII.GetBytes(saltPassword.Length.ToString());
                PasswordDeriveBytes PasswordWithSalt = new PasswordDeriveBytes(saltPassword, Salt);
                ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(PasswordWithSalt.GetBytes(32), PasswordWithSalt.GetBytes(16));
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);

                cryptoStream.Write(PlainText, 0, PlainText.Length);
                // FlushFinalBlock writes the padding. Reading memoryStream before this call would
                // lose the last block.
                cryptoStream.FlushFinalBlock();

                byte[] CipherBytes = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                encryptedText = Convert.ToBase64String(CipherBytes);
            }

            return encryptedText;
        }


        /// <summary>
        /// invokes EncryptionModule.dll to encrypt the given text
        /// </summary>
        /// <param name="textToBeEncrypted">Text to be encrypted</param>
        /// <returns>Encrypted text value</returns>
        public static string EncryptionModuleEncrypt(string textToBeEncrypted)
        {
            string encryptedText = "";
            if (!String.IsNullOrWhiteSpace(textToBeEncrypted))
            {
                // Access EncryptionModule.dll.
                string encryptorPath = Path.Combine(new GeneralSettings().GetApplicationPath(), "EncryptionModule.dll");
                // The module is loaded from the application folder and its type and method are
                // looked up by name at run time. The method must be static because Invoke gets a
                // null target. Exceptions thrown inside it arrive wrapped in
                // TargetInvocationException.
                Assembly encryptionModuleAssembly = Assembly.LoadFrom(encryptorPath);
                object[] args = new object[] { textToBeEncrypted };
                encryptedText = encryptionModuleAssembly.GetType("EncryptionModule.Encrypter").GetMethod("Encrypt").Invoke(null, args).ToString();
            }

            return encryptedText;
        }

        /// <summary>
        /// invokes EncryptionModule.dll to decrypt the given text
        /// </summary>
        /// <param name="textToBeDecrypted">Text to be decrypted</param>
        /// <returns>Decrypted text value</returns>
        public static string EncryptionModuleDecrypt(string textToBeDecrypted)
        {
            string decryptedText = "";
            if (!String.IsNullOrWhiteSpace(textToBeDecrypted))
            {
                // Access EncryptionModule.dll.
                string encryptorPath = Path.Combine(new GeneralSettings().GetApplicationPath(), "EncryptionModule.dll");
                // Same loading rules as EncryptionModuleEncrypt. The module's Decrypt must accept
                // what its Encrypt produced.
                Assembly encryptionModuleAssembly = Assembly.LoadFrom(encryptorPath);
                object[] args = new object[] { textToBeDecrypted };
                decryptedText = encryptionModuleAssembly.GetType("EncryptionModule.Encrypter").GetMethod("Decrypt").Invoke(null, args).ToString();
            }

            return decryptedText;
        }

        /// <summary>
        /// Sha1 Encode a value
        /// </summary>
        /// <param name="password">Text to be encoded</param>
        /// <returns>Encoded text</returns>
        public static string EncodePassword(string password)
        {
            string encodedText = "";
            if (!String.IsNullOrWhiteSpace(password))
            {
                var SHA1 = new SHA1CryptoServiceProvider();
                var encoder = new ASCIIEncoding();
                // SHA-1 yields 20 bytes, so the result is always 28 Base64 characters. Stored
                // hashes depend on the ASCII encoding, so changing the encoding changes every
                // hash.
                var data = SHA1.ComputeHash(encoder.GetBytes(password));
                encodedText = Convert.ToBase64String(data);
            }

            return encodedText;
        }
    }
}
