/*
 * Implements the RC4 stream cipher. Each call rebuilds the 256-byte permutation from the key and
 * XORs the data with the generated keystream, so the instance holds no state between calls.
 */
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Utils
{
    [Export(typeof(IRC4Encryptor))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RC4Encryptor : IRC4Encryptor
    {
        /// <summary>
        /// Encrypts the specified bytes
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="data">data</param>
        /// <returns>the encrypted data</returns>
        public byte[] Encrypt(byte[] key, byte[] data)
        {
            return EncryptBytes(key, data);
        }

        /// <summary>
        /// Decrypts the specified bytes
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="data">data</param>
        /// <returns>the decrypted data</returns>
        public byte[] Decrypt(byte[] key, byte[] data)
        {
            // Decrypt runs the same routine as Encrypt, because XORing with the same keystream
            // twice restores the input.
            return EncryptBytes(key, data);
        }

        private byte[] EncryptInitalize(byte[] key)
        {
            byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();

            for (int i = 0, j = 0; i < 256; i++)
            {
                // Key scheduling cycles through the key bytes; an empty key makes the modulo
                // divide by zero.
                j = (j + key[i % key.Length] + s[i]) & 255;
                Swap(s, i, j);
            }

            return s;
        }

        private byte[] EncryptBytes(byte[] key, byte[] data)
        {
            byte[] s = EncryptInitalize(key);
            int i = 0;
            int j = 0;
            byte[] cipher = new byte[data.Length];

            for (int x = 0; x < data.Length; x++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                Swap(s, i, j);
                // Each keystream byte is the permutation entry at the sum of the two swapped
                // entries, modulo 256. The output length always equals the data length.
                byte t = s[(s[i] + s[j]) & 255];
                cipher[x] = (byte)(data[x] ^ t);
            }

            return cipher;
        }

        private void Swap(byte[] s, int i, int j)
        {
            byte c = s[i];
            s[i] = s[j];
            s[j] = c;
        }
    }
}
