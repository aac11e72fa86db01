/*
 * Writes and reads T as data-contract XML wrapped in a gzip stream. Because the output is
 * compressed, the uncompressed data-contract utility can't read it.
 */
using System.Runtime.Serialization;
using System.IO;
using System.IO.Compression;

namespace BeldaTia.Common.Utils
{
    public class GZipDataContractSerializerUtility<T> : ISerializer<T> where T : class
    {
        public void Serialize(T objectToSerialize, string filePath)
        {            
            // FileMode.Create truncates any existing file. The gzip stream is disposed before the
            // file stream, so its trailer reaches the file.
            using (var fs = new FileStream(filePath, FileMode.Create))
            using (var writer = new GZipStream(fs, CompressionMode.Compress))
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(writer, objectToSerialize);
            }
        }

        public T Deserialize(string filePath)
        {
            // FileMode.Open throws if the file is missing. The 'as T' cast gives null instead of
            // throwing when the object read isn't a T.
            using (var fs = new FileStream(filePath, FileMode.Open))
            using (var reader = new GZipStream(fs, CompressionMode.Decompress))
            {
                var serializer = new DataContractSerializer(typeof(T));
                return serializer.ReadObject(reader) as T;
            }
        }
    }
}
