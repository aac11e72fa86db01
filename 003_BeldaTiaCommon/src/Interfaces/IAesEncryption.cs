/*
 * Symmetric encrypt and decrypt of byte arrays, with the key passed on every call.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IAesEncryption
    {
        byte[] Encrypt(byte[] key, byte[] data);
        byte[] Decrypt(byte[] key, byte[] data);
    }
}
