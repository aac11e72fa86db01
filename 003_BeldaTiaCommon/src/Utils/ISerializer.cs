/*
 * Generic contract for writing an object to a file path and reading it back.
 */
namespace BeldaTia.Common.Utils
{
    public interface ISerializer<T>
    {
        void Serialize(T objectToSerialize, string filePath);

        T Deserialize(string filePath);
    }
}
