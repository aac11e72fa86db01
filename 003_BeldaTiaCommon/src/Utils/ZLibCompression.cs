/*
 * Wraps raw deflate data in the zlib format: Compress writes a two-byte header, the deflate stream
 * and a big-endian Adler-32 of the input; Decompress strips the header and trailer, inflates the
 * rest and checks the Adler-32 against the trailer. Both move data through CopyStream, share the
 * same Adler32 routine, and reject null or empty input.
 */
namespace BeldaTia.Common.Utils
{
    using System;
    using System.IO;
    using System.Net;

    using System.ComponentModel.Composition;

    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using System.IO.Compression;

    [Export(typeof(IZLibCompression))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ZLibCompression : IZLibCompression
    {
        /// <summary>
        /// Two header bytes plus four checksum bytes, which is also the smallest input Decompress
        /// accepts.
        /// </summary>
        private const int headerAndCheckSumLength = 6;
        private const int headerLength = 2;
        private const int trailerLength = 4;

        public byte[] Compress(byte[] data)
        {
            if (data == null || data.Length <= 0)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

            byte[] compressedBytes = null;

            using (var inputStream = new MemoryStream(data))
            {
                DeflateStream compressionStream = null;
                MemoryStream outputStream = null;
                try
                {
                    outputStream = new MemoryStream();
                    // These two bytes form the zlib header, which Decompress later skips without
                    // reading.
                    outputStream.WriteByte(0x78);
                    outputStream.WriteByte(0x01);

                    // leaveOpen is true so closing the deflate stream flushes its final block
                    // without closing outputStream, which must stay open for the checksum write
                    // and ToArray.
                    compressionStream = new DeflateStream(outputStream, CompressionMode.Compress, true);
                    this.CopyStream(inputStream, compressionStream);
                    compressionStream.Close();

                    // HostToNetworkOrder puts the checksum in big-endian order on a little-endian
                    // host, so 0x00620062 is written as the bytes 00 62 00 62.
                    byte[] checkSum = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Adler32(data)));
                    outputStream.Write(checkSum, 0, 4);

                    compressedBytes = outputStream.ToArray();

                    compressionStream.Dispose();
                    compressionStream = null;

                    outputStream = null;
                }
                finally
                {
                    if (compressionStream != null)
                    {
                        compressionStream.Dispose();
                    }
                    else
                    {
                        if (outputStream != null)
                        {
                            outputStream.Dispose();
                        }
                    }
                }
            }

            return compressedBytes;
        }

        public byte[] Decompress(byte[] data)
        {
            if (data == null || data.Length <= 0)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

            if (data.Length < headerAndCheckSumLength)
            {
                throw new ArgumentException("Invalid data for decompression! Data length is smaller then the required zlib standard length.");
            }

            var checkSum = new byte[trailerLength];
            // Reads the trailer with BitConverter in host order; comparing it against the
            // byte-swapped computed value below matches the big-endian bytes Compress wrote.
            Array.Copy(data, data.Length - trailerLength, checkSum, 0, trailerLength);
            int checkSumValueToMatch = BitConverter.ToInt32(checkSum, 0);

            var newData = new byte[data.Length - headerAndCheckSumLength];
            // Keeps only the deflate body: a 6-byte input leaves an empty body, and a 20-byte
            // input copies bytes 2 through 15.
            Array.Copy(data, headerLength, newData, 0, (data.Length - headerAndCheckSumLength));

            byte[] result = null;
            MemoryStream compressedStream = null;
            try
            {
                compressedStream = new MemoryStream(newData);
                MemoryStream resultStream = null;
                try
                {
                    resultStream = new MemoryStream();
                    using (var deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                    {
                        // The deflate stream now owns compressedStream and disposes it, so the
                        // null keeps the outer finally from disposing it again.
                        compressedStream = null;
                        this.CopyStream(deflateStream, resultStream);
                    }

                    result = resultStream.ToArray();
                }
                finally
                {
                    if (resultStream != null)
                    {
                        resultStream.Dispose();
                    }
                }
            }
            finally
            {
                if (compressedStream != null)
                {
                    compressedStream.Dispose();
                }
            }

            // Checks the whole inflated output; a mismatch throws a plain Exception instead of
            // returning the data.
            int adler32Value = IPAddress.HostToNetworkOrder(Adler32(result));
            if (checkSumValueToMatch != adler32Value)
            {
                throw new Exception("Invalid data for decompression! Adler32 checksum missmatch.");
            }

            return result;
        }

        /// <summary>
        /// Copies in 1024-byte chunks until Read returns 0, then flushes the destination.
        /// </summary>
        private void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[1024];
            int readCount = source.Read(buffer, 0, buffer.Length);
            while (readCount > 0)
            {
                destination.Write(buffer, 0, readCount);
                readCount = source.Read(buffer, 0, buffer.Length);
            }

            destination.Flush();
        }

        /// <summary>
        /// Adler-32 with modulus 65521: s1 sums the bytes starting from 1, s2 sums the running s1
        /// values, and the result puts s2 in the high 16 bits and s1 in the low. For the single
        /// byte 97, s1 and s2 both become 98, giving 0x00620062.
        /// </summary>
        private int Adler32(byte[] bytes)
        {
            const uint mod = 65521;

            uint s1 = 1;
            uint s2 = 0;

            foreach (byte aByte in bytes)
            {
                s1 = (s1 + aByte) % mod;
                s2 = (s2 + s1) % mod;
            }

            return (int)(s2 << 16) + (int)s1;
        }
    }
}
