/*
 * Exposes Serializer's data-contract file helpers through ISerializer<T>. A null object writes
 * nothing, and a missing file deserializes to null.
 */
namespace BeldaTia.Common.Utils
{
    public class DataContractSerializerUtility<T> : ISerializer<T> where T : class
    {
        public void Serialize(T objectToSerialize, string filePath)
        {
            BeldaTia.Common.Serializer.SerializeObjectDataContract(objectToSerialize, filePath);
        }

        public T Deserialize(string filePath)
        {
            T objectToReturn = (T)Serializer.DeserializeObjectDataContract(filePath, typeof(T));

            return objectToReturn;
        }
    }
}
