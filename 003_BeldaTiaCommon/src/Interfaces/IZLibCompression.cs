/*
 * Compresses and decompresses whole byte arrays in one call each.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IZLibCompression
    {
        byte[] Compress(byte[] data);

        byte[] Decompress(byte[] data);
    }
}
