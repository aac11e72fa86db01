using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.IO.Compression;

namespace BeldaTia.Common.Utils
{
    public static class GZipCompressionExtensions
    {
        /// <summary>
        /// Compress an array of bytes using gzip
        /// </summary>
        /// <param name="data">
        /// The data to compress (hint: use Encoding.GetBytes() to convert a string
        /// to a byte array)
        /// </param>
        /// <returns>
        /// The compressed bytes array
        /// </returns>
        public static byte[] Compress(this byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so it writes its final block and
                // trailer. Reading ms inside this block would return incomplete data.
                using (var zs = new GZipStream(ms, CompressionMode.Compress))
                {
                    zs.Write(data, 0, data.Length);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decompress an array of bytes using gzip
        /// </summary>
        /// <param name="data">
        /// The array of bytes to decompress
        /// </param>
        /// <returns>
        /// The decompressed bytes array
        /// </returns>
        public static byte[] Decompress(this byte[] data)
        {
            using (var rawStream = new MemoryStream(data))
            {
                using (var zippedStream = new GZipStream(rawStream, CompressionMode.Decompress))
                {
                    using (var decompressedStream = new MemoryStream())
                    {
                        // The output size is not known in advance, so decompressed bytes collect
                        // in a growing MemoryStream.
                        zippedStream.CopyTo(decompressedStream);
                        return decompressedStream.ToArray();
                    }
                }
            }
        }
    }
}
