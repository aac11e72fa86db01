/*
 * Hashes strings with SHA-1 and returns the digest as Base64 text; the one exported shared
 * instance keeps a single SHA1CryptoServiceProvider, released by Dispose.
 */
namespace BeldaTia.Common.Utils
{
    using System;
    using System.ComponentModel.Composition;
    using System.Security.Cryptography;
    using System.Text;
    using BeldaTia.Common.Interfaces;

    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (IHash))]
    public sealed class Sha1Hash : IHash, IDisposable
    {
        private SHA1CryptoServiceProvider encoder;

        public Sha1Hash()
        {
            this.encoder = new SHA1CryptoServiceProvider();
        }

        /// <summary>
        /// Null, empty or whitespace input gives an empty string; otherwise the 20-byte digest of
        /// the ASCII bytes becomes 28 Base64 characters, with non-ASCII characters encoded as '?'
        /// before hashing.
        /// </summary>
        public string ComputeHash(string input)
        {
            string result = string.Empty;

            if (!string.IsNullOrWhiteSpace(input))
            {
                var ascii = new ASCIIEncoding();
                var hashedData = this.encoder.ComputeHash(ascii.GetBytes(input));
                result = Convert.ToBase64String(hashedData);
            }

            return result;
        }

        public void Dispose()
        {
            this.encoder.Dispose();
        }
    }
}
