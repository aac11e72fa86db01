using System.Runtime.Serialization;
using System.IO;
using System.IO.Compression;

namespace BeldaTia.Common.Utils
{
    public class GZipDataContractSerializerUtility<T> : ISerializer<T> where T : class
    {
        public void Serialize(T objectToSerialize, string filePath)
        {            
            using (var fs = new FileStream(filePath, FileMode.Create))
            using (var writer = new GZipStream(fs, CompressionMode.Compress))
            {
                var dcs1 = new DataContractSerializer(typeof(T));
                dcs1.WriteObject(writer, objectToSerialize);
            }
        }

        public T Deserialize(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open))
            using (var reader = new GZipStream(fs, CompressionMode.Decompress))
            {
                var dcs3 = new DataContractSerializer(typeof(T));
                return dcs3.ReadObject(reader) as T;
            }
        }
    }
}
