/*
 * Encrypts and decrypts byte arrays with AES in ECB mode with PKCS7 padding, using a
 * caller-supplied key. Encrypt writes the plain bytes through a CryptoStream into a memory stream.
 * Decrypt reads the data back through another CryptoStream and gathers the output with
 * ReadAllBytes. The MEF attributes export one shared instance per container as IAesEncryption.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Utils
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAesEncryption))]
    public class AesEncryption : IAesEncryption
    {
        public byte[] Decrypt(byte[] key, byte[] data)
        {
            // Both null and empty input are rejected with ArgumentNullException before any cipher
            // object is created.
            if (data == null || data.Length <= 0)
            {
                throw new System.ArgumentNullException("Data cannot be null.");
            }
            byte[] returnBytes = null;
            using ( AesManaged aes = new AesManaged())
            {
                aes.KeySize = 192;
                aes.BlockSize = 128;
                // The key must have a legal AES length. Assigning it resets the key size to the
                // key's own length, so only a 24-byte key matches the 192 set above.
                aes.Key = key;
                aes.IV = new byte[16];
                // ECB transforms each 16-byte block on its own and does not use the IV set above.
                aes.Mode = CipherMode.ECB;
                // PKCS7 always adds padding. For example, 20 plain bytes become 32 encrypted
                // bytes, and 16 plain bytes also become 32.
                aes.Padding = PaddingMode.PKCS7;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                // Create the streams used for decryption.                
                using (var msDecrypt = new MemoryStream(data))
                {
                    // Reading strips the padding. With a wrong key or damaged data, reading
                    // usually fails here with a CryptographicException.
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var brDecrypt = new BinaryReader(csDecrypt))
                        {
                            returnBytes = ReadAllBytes(brDecrypt);
                        }
                    }
                }
            }
           
            return returnBytes;
        }

        public byte[] Encrypt(byte[] key, byte[] plainData)
        {
            if (plainData == null || plainData.Length <= 0)
            {
                throw new System.ArgumentNullException("Data cannot be null.");
            }
            byte[] encrypted = null;
            Debug.Assert(plainData != null && plainData.Length > 0);
            using (var aes = new AesManaged())
            {
                aes.KeySize = 192;
                aes.BlockSize = 128;
                aes.Key = key;
                aes.IV = new byte[16];
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aes.CreateEncryptor();

                // Create the streams used for encryption.
                using(var msEncrypt = new MemoryStream())
                {
                    using(var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(plainData, 0, plainData.Length);
                        // FlushFinalBlock writes the last padded block. Reading the memory stream
                        // before this call would lose that block.
                        csEncrypt.FlushFinalBlock();
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return encrypted;
        }

        static byte[] ReadAllBytes(BinaryReader reader)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The decrypted length is not known in advance, so the stream is copied in
                // 4096-byte chunks until Read returns 0.
                byte[] buffer = new byte[4096];
                int read;
                while ((read = reader.Read(buffer, 0, buffer.Length)) != 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
